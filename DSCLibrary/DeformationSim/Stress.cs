/*
 * Computes stress tensors for a deformation model that is split into elastic and plastic parts.
 * PrimaryVariables holds the deformation state. The caller sets F and Fp, and every other tensor
 * and determinant is derived on first read and cached until a setter it depends on clears its
 * flag. Stress reads that state and the constants in MaterialConstants to form four results: an
 * elastic stress from Be or Ce, a back stress from Bp, their difference as a driving stress, and
 * from these a Cauchy stress plus rates for Fp and k. Before reading flow-rule values it hands PV,
 * the magnitude and the elastic constants into the flow-rule object.
 */
using System;
using LinearAlgebra;

namespace DeformationSim
{
	/// <summary>
	/// Summary description for Stress.
	/// </summary>
	public class Stress
	{
		private Matrix tC;
		private Matrix tR;
		private Matrix tPK1;
		private Matrix tPK2;
		/// <summary>
		/// Source of every constant. Stress methods assign PV, and for the flow rule also the
		/// magnitude, into its sub-objects before reading them, so those sub-objects hold the state
		/// of the most recent call.
		/// </summary>
		private MaterialConstants mC;

		#region Class properites
		public Matrix TC
		{
			get
			{
				return tC;
			}
		}
		public Matrix TR
		{
			get
			{
				return tR;
			}
		}
		public Matrix TPK1
		{
			get
			{
				return tPK1;
			}
		}
		public Matrix TPK2
		{
			get
			{
				return tPK2;
			}
		}
		public MaterialConstants MaterialConst
		{
			get
			{
				return mC;
			}
			set
			{
				mC=value;
			}
		}
		#endregion
		
		public Matrix Traction(Matrix Normal)
		{
			return (TC*Normal);
		}
		/// <summary>
		/// Returns Tmat - beta*Bmag*(Fe*Btemp*Fei). Tmat is the elastic stress of Be, and Btemp is
		/// the driving stress from DeltaStress. Bmag is the trace of (Fpi*Btemp)(Fpi*Btemp)^T,
		/// which is the squared Frobenius norm of Fpi*Btemp, so it is never negative.
		/// </summary>
		public Matrix CauchyStress(ref Stress.PrimaryVariables PV)
		{	
			Matrix Ttemp=new Matrix(3,3);
			Matrix Btemp=new Matrix(3,3);
			double SignK=0.0;
			Matrix Tmat;
			Matrix Tbmat;
			Matrix BBMat;
			double Bmag;
			double beta;
			DeltaStress(ref PV,SignK,out Btemp,out Tbmat);				
			Tmat=CStressE(ref PV,PV.Be);

			BBMat=PV.Fpi * Btemp * (PV.Fpi * Btemp^"T");
			
			Bmag=BBMat.Trace();
			// FRC receives the state, Bmag and the elastic constants before Beta1 is read.
			// FpDotSub makes the same three assignments before reading Beta3.
			mC.FRC.PV=PV;
			mC.FRC.Mag=Bmag;
			mC.FRC.EC=mC.EC;
			beta=mC.FRC.Beta1;
			Ttemp=Tmat-beta*(Bmag*(PV.Fe*Btemp*PV.Fei));	
			
			return Ttemp;
		}
		/// <summary>
		/// Rates of Fp and k. The flow rule makes the plastic stretching Beta3 times the driving
		/// stress of CauchyStress, carried onto Fp; k grows with the magnitude of that flow at
		/// the rate the RejuvinationCi give. Zero driving stress gives zero rates.
		/// </summary>
		public void FpDotSub(ref Stress.PrimaryVariables PV, Matrix fDot, double thetaDot, out Matrix DKDt, out double DPDt)
		{
			Matrix Btemp;
			Matrix Tbmat;
			DeltaStress(ref PV,0.0,out Btemp,out Tbmat);
			// This is the same magnitude as in CauchyStress: the squared Frobenius norm of
			// Fpi*Btemp.
			Matrix BBMat=PV.Fpi * Btemp * (PV.Fpi * Btemp^"T");
			double Bmag=BBMat.Trace();
			mC.FRC.PV=PV;
			mC.FRC.Mag=Bmag;
			mC.FRC.EC=mC.EC;
			Matrix Dp=mC.FRC.Beta3*Btemp;
			DKDt=Dp*PV.Fp;
			// flow is the Frobenius norm of Dp. For example, Dp = diag(0.1, 0, 0) gives flow =
			// 0.1.
			double flow=Math.Sqrt((Dp*(Dp^"T")).Trace());
			double[] Ci=mC.HRC.RejuvinationCi;
			// The k rate is a quadratic in k times flow. With Ci = {1, 0.5, 0.25} and k = 2 the
			// factor is 1+1+1 = 3, so DPDt = 3*flow. Ci needs at least three entries, and an unset
			// k reads as NaN, which makes DPDt NaN.
			DPDt=(Ci[0]+Ci[1]*PV.k+Ci[2]*PV.k*PV.k)*flow;
		}
		/// <summary>
		/// Driving stress DT is the elastic stress of Ce minus the back stress TB divided by Je,
		/// and TB is also handed back on its own. Ce, Je, Bp and Jp come from PV's getters, so PV
		/// needs Fp set and either F or Fe set, or the result is NaN.
		/// </summary>
		void DeltaStress(ref Stress.PrimaryVariables PV, double SignK, out Matrix DT, out Matrix TB)
		{
			TB=CStressB(ref PV);
			Matrix Tmat=CStressE(ref PV,PV.Ce);
			DT=Tmat-TB/PV.Je;
		}
		private Matrix CStressB(ref Stress.PrimaryVariables PV)
		{			
			double TOLER=0.0000000001;
			double Pcubit;
			double littleb;
			double bet;
			double bdas;
			double mdot;
			double PT;
			double S;
			Pcubit=Math.Pow(PV.Jp,2.0/3.0);
			littleb=(PV.Bp.Trace())/(Pcubit);
			Matrix TBmat=new Matrix(3,3);
			// The out arguments bind by position: bet = GBN, bdas = GBInf, mdot = KappaB, PT = NuB
			// and S = TauBN.
			BackStressConstants(PV,out bet,out bdas,out mdot,out PT, out S);
			double dfdBbar=bet/S;
			double blit=Pcubit*PV.Jp;
			double dum1=bet/blit;
			double dum2=bdas/blit;
			double arg;
			// When littleb is near 3, tanh(x)/x tends to 1 and arg would be 0, so the limit is
			// used to avoid dividing 0 by 0. The tolerance also takes in a littleb that rounding
			// puts just below 3, where Sqrt would give NaN.
			if (Math.Abs(littleb-3.0)<TOLER)
			{
				dum2=dum2+dum1;
			}
			else
			{
				arg=dfdBbar*Math.Sqrt(littleb-3.0);
				dum2=dum2+dum1*Math.Tanh(arg)/arg;
			}
			// Reduces to KappaB*(Jp-1) - dum2*tr(Bp)/3, which is the coefficient of the identity
			// in TB.
			dum1=mdot*PV.Jp -(mdot*1.0 + dum2*PV.Bp.Trace()/3.0);
			Matrix z=new Matrix(3,3);
			z.Identity();
			TBmat=dum1 * z +dum2*PV.Bp;
			return TBmat;
		}
		private Matrix CStressE(ref Stress.PrimaryVariables PV,Matrix Be)
		{
			mC.EC.PV=PV;
			double GE=mC.EC.GE;
			double NuE=mC.EC.NuE;
			double KappaE=mC.EC.KappaE;			
			double CJE=Math.Pow(PV.Je,(5.0/3.0));
			double SuperC=KappaE*(PV.Je-1)-(GE*Be.Trace())/(3.0*CJE);
			Matrix TE=new Matrix(3,3);
			Matrix ItMat=new Matrix(3,3);
			ItMat.Identity();
			TE=SuperC*ItMat + (GE/(CJE))*Be;
			return TE;
		}
		/// <summary>
		/// Copies GE, NuE and KappaE from mC.EC. KappaE there is rederived from the other two on
		/// every read.
		/// </summary>
		private void ElasticConstants(Stress.PrimaryVariables PV,out double GE,out double KappaE, out double NuE)
		{
			GE=mC.EC.GE;
			NuE=mC.EC.NuE;
			KappaE=mC.EC.KappaE;
		}
		/// <summary>
		/// Every value comes from mC.BSC. TauBN is read after handing PV to mC.BSC, whose fit,
		/// split at Theta 97.86413498, gives the same value as the one computed here.
		/// </summary>
		private void BackStressConstants(Stress.PrimaryVariables PV, out double GBN, out double GBInf,out double KappaB, out double NuB,out double TauBN)
		{
			NuB=mC.BSC.NuB;
			GBN=mC.BSC.GBN;
			KappaB=mC.BSC.KappaB;
			GBInf=mC.BSC.GBInf;
			// Worked values: Theta 50 gives 10*(1.428-0.46) = 9.68, and Theta 100 gives
			// 10*(12.651-12.388) = 2.63. A NaN Theta fails the test and takes the second branch.
			if (PV.Theta <=97.86413498)
			{
				TauBN=10*(1.428-0.0092*PV.Theta);
			}
			else
			{
				TauBN=10*(12.651-0.12388*PV.Theta);
			}
			mC.BSC.PV=PV;
			TauBN=mC.BSC.TauBN;
		}

		#region Subclasses
	/// <summary>
	/// Each matrix or scalar has a backing field and an Exists flag. A getter returns the field
	/// when its flag is set. Otherwise it derives the value from the fields it needs, stores it
	/// through its own setter and returns it, or returns NaN when the inputs are missing. Setting F
	/// clears the total and elastic flags but keeps the plastic ones; setting Fp clears the plastic
	/// and elastic ones but keeps F, C, B and J.
	/// </summary>
	public class PrimaryVariables
	{
		Matrix f;
		Matrix fi;
		Matrix fp;
		Matrix fpi;
		Matrix fe;
		Matrix fei;
		Matrix c;
		Matrix cp;
		Matrix ce;
		Matrix b;
		Matrix bp;
		Matrix be;
		double j;
		double je;
		double jp;
		double theta;
		double k2;
			
		bool fExists;
		bool fiExists;
		bool fpExists;
		bool fpiExists;
		bool feExists;
		bool feiExists;
		bool cExists;
		bool ciExists;
		bool cpExists;
		bool cpiExists;
		bool ceExists;
		bool ceiExists;
		bool bExists;
		bool biExists;
		bool bpExists;
		bool bpiExists;
		bool beExists;
		bool beiExists;
		bool jExists;
		bool jpExists;
		bool jeExists;
		bool thetaExists;
		bool kExists;
			
		public Matrix F
		{
			get
			{
				if (fExists==true)
				{
					return f;
				}
				else
				{
					if ((feExists==true) && (fpExists==true))
					{
						// Storing F through its setter also clears feExists and the elastic flags.
						// A later Fe read therefore recomputes F*Fpi instead of returning the
						// stored fe.
						F=fe*fp;
						return f;
					}
					else
					{						
						// With no inputs set, the getters return a NaN matrix.
						return new Matrix(3,3).SetNaN();
					}			
				}
			}
			set
			{
				f=value;
				fExists=true;
				fiExists=false;
				feExists=false;
				feiExists=false;
				cExists=false;
				ciExists=false;
				ceExists=false;
				ceiExists=false;
				bExists=false;
				biExists=false;
				beExists=false;
				beiExists=false;
				jExists=false;
				jeExists=false;
			}
		}		
		public Matrix Fi
		{
			get
			{
				if (fiExists==true)
				{
					return fi;
				}
				else
				{
					if (fExists==true)
					{
						Fi=f.Invert();
						return fi;
					}
					else
					{						
						if ((feExists==true) && (fpExists==true))
						{
							// Here F is first derived from Fe*Fp and then inverted.
							Fi=F.Invert();
							return fi;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				fi=value;
				fiExists=true;
			}
		}
		public Matrix Fp
		{
			get
			{
				if (fpExists==true)
				{
					return fp;
				}
				else
				{
					// Fp is never derived and must be assigned directly.
					return new Matrix(3,3).SetNaN();
				}
			}
			set
			{				
				fp=value;
				fpExists=true;
				fpiExists=false;
				feExists=false;
				feiExists=false;
				cpExists=false;
				cpiExists=false;
				ceExists=false;
				ceiExists=false;
				bpExists=false;
				bpiExists=false;
				beExists=false;
				beiExists=false;
				jpExists=false;
				jeExists=false;
			}
		}
		public Matrix Fpi
		{
			get
			{
				if (fpiExists==true)
				{
					return fpi;
				}
				else
				{
					if (fpExists==true)
					{
						Fpi=fp.Invert();
						return fpi;
					}
					else
					{
						return new Matrix(3,3).SetNaN();
					}
				}
			}
			set
			{				
				fpi=value;
				fpiExists=true;
			}
		}
		public Matrix Fe
		{
			get
			{
				if (feExists==true)
				{
					return fe;
				}
				else
				{
					if ((fExists==true)&&(fpExists==true))
					{
						// Fe = F*Fp^-1, and Fpi is cached as a side effect. The Fe setter sets
						// only its own flag, so nothing else is cleared.
						Fe=F*Fpi;
						return fe;
					}
					else
					{
						return new Matrix(3,3).SetNaN();
					}
				}
			}
			set
			{				
				fe=value;
				feExists=true;
			}
		}	
		public Matrix Fei
		{
			get
			{
				if (feiExists==true)
				{
					return fei;
				}
				else
				{
					if (feExists==true)
					{
						Fei=fe.Invert();
						return fei;
					}
					else
					{
						if ((fExists==true)&&(fpExists==true))
						{
							Fei=Fe.Invert();
							return fei;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				fei=value;
				feiExists=true;
			}
		}
		public Matrix C
		{
			get
			{
				if (cExists==true)
				{
					return c;
				}
				else
				{
					if (fExists==true)
					{
						C=(F^ "T")*F;
						return c;
					}
					else
					{
						if ((feExists==true)&&(fpExists==true))
						{
							// This is the same expression as above; here the F getter supplies F
							// by composing Fe*Fp.
							C=(F^ "T")*F;
							return c;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				c=value;
				cExists=true;
			}
		}
		public Matrix Cp
		{
			get
			{
				if (cpExists==true)
				{
					return cp;
				}
				else
				{
					if (fpExists==true)
					{
						Cp=(Fp^ "T")*Fp;
						return cp;
					}
					else
					{
						if ((fExists==true)&&(feExists==true))
						{
							Cp=(Fp^ "T")*Fp;
							return cp;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				cp=value;
				cpExists=true;
			}
		}	
		public Matrix Ce
		{
			get
			{
				if (ceExists==true)
				{
					return ce;
				}
				else
				{
					if (feExists==true)
					{
						Ce=(Fe^"T")*Fe;
						return ce;
					}
					else
					{
						if ((fExists==true)&&(fpExists==true))
						{
							// Fe is derived first as F*Fpi, and then Ce is formed from it.
							Ce=(Fe^"T")*Fe;
							return ce;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				ce=value;
				ceExists=true;
			}
		}	
		public Matrix B
		{
			get
			{
				if (bExists==true)
				{
					return b;
				}
				else
				{
					if (fExists==true)
					{						
						B=F*(F^ "T");
						return b;
					}
					else
					{
						if ((feExists==true)&&(fpExists==true))
						{
							B=F*(F^ "T");
							return b;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				b=value;
				bExists=true;
			}
		}
		public Matrix Bp
		{
			get
			{
				if (bpExists==true)
				{
					return bp;
				}
				else
				{
					if (fpExists==true)
					{
						Bp=Fp*(Fp^ "T");
						return bp;
					}
					else
					{
						if ((fExists==true)&&(feExists==true))
						{
							Bp=Fp*(Fp^ "T");
							return bp;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				bp=value;
				bpExists=true;
			}
		}	
		public Matrix Be
		{
			get
			{
				if (beExists==true)
				{
					return be;
				}
				else
				{
					if (feExists==true)
					{
						Be=Fe*(Fe^"T");
						return be;
					}
					else
					{
						if ((fExists==true)&&(fpExists==true))
						{
							Be=Fe*(Fe^ "T");
							return be;
						}
						else
						{
							return new Matrix(3,3).SetNaN();
						}
					}
				}
			}
			set
			{				
				be=value;
				beExists=true;
			}
		}	
		/// <summary>
		/// J, Je and Jp are the determinants of F, Fe and Fp, cached in the same way as the
		/// matrices.
		/// </summary>
		public double J
		{
			get
			{
				if (jExists==true)
				{
					return j;
				}
				else
				{
					if (fExists==true)
					{
						J=F.Det3x3(F);
						return j;
					}
					else
					{
						if ((feExists==true)&&(fpExists==true))
						{
							J=F.Det3x3(F);
							return j;
						}
						else
						{
							return Double.NaN;
						}
					}
				}
			}
			set
			{				
				j=value;
				jExists=true;
			}
		}
		public double Je
		{
			get
			{
				if (jeExists==true)
				{
					return je;
				}
				else
				{
					if (feExists==true)
					{
						Je=Fe.Det3x3(Fe);
						return je;
					}
					else
					{
						if ((fExists==true)&&(fpExists==true))
						{
							Je=Fe.Det3x3(Fe);
							return je;
						}
						else
						{
							return Double.NaN;
						}
					}
				}
			}
			set
			{				
				je=value;
				jeExists=true;
			}
		}	
		public double Jp
		{
			get
			{
				if (jpExists==true)
				{
					return jp;
				}
				else
				{
					if (fpExists==true)
					{
						Jp=Fp.Det3x3(Fp);
						return jp;
					}
					else
					{
						if ((feExists==true)&&(fExists==true))
						{
							Jp=Fp.Det3x3(Fp);
							return jp;
						}
						else
						{
							return Double.NaN;
						}
					}
				}
			}
			set
			{				
				jp=value;
				jpExists=true;
			}
		}
		/// <summary>
		/// k and Theta are plain stored values with no derivation, and they read as NaN until set.
		/// </summary>
		public double k
		{
			get
			{
				if (kExists==true)
				{
					return k2;
				}
				else
				{
					return Double.NaN;
				}
			}
			set
			{				
				k2=value;
				kExists=true;
			}
		}
		public double Theta
		{
			get
			{
				if (thetaExists==true)
				{
					return theta;
				}
				else
				{
					return Double.NaN;
				}
			}
			set
			{
				theta=value;
				thetaExists=true;
			}		
		}
		#region Constructors
		public PrimaryVariables()
		{				
			fExists=false;
			fiExists=false;
			fpExists=false;
			fpiExists=false;
			feExists=false;
			feiExists=false;
			cExists=false;
			ciExists=false;
			cpExists=false;
			cpiExists=false;
			ceExists=false;
			ceiExists=false;
			bExists=false;
			biExists=false;
			bpExists=false;
			bpiExists=false;
			beExists=false;
			beiExists=false;
			jExists=false;
			jpExists=false;
			jeExists=false;
			thetaExists=false;
			kExists=false;	
		}
		/// <summary>
		/// Takes only F, Fp, k and Theta from PV and rederives everything else on demand. Reading
		/// PV.F may itself derive and cache F inside PV from its Fe and Fp. If PV lacks these, the
		/// NaN values are stored here and flagged as set.
		/// </summary>
		public PrimaryVariables(Stress.PrimaryVariables PV)
		{				
			fExists=false;
			fiExists=false;
			fpExists=false;
			fpiExists=false;
			feExists=false;
			feiExists=false;
			cExists=false;
			ciExists=false;
			cpExists=false;
			cpiExists=false;
			ceExists=false;
			ceiExists=false;
			bExists=false;
			biExists=false;
			bpExists=false;
			bpiExists=false;
			beExists=false;
			beiExists=false;
			jExists=false;
			jpExists=false;
			jeExists=false;
			thetaExists=false;
			kExists=false;	
			// Neither setter clears the other's flag, so F and Fp both stay set whatever the
			// order.
			F=new Matrix(PV.F);
			Fp=new Matrix (PV.Fp);
			k=PV.k;
			Theta=PV.Theta;
		}
		#endregion
		/// <summary>
		/// Clears every flag but leaves the stored fields. Afterwards F, Fp, k, Theta and every
		/// derived value read as NaN until F, Fp, k and Theta are set again.
		/// </summary>
		public void InitializePrimaryVariables()
		{
			fExists=false;
			fiExists=false;
			fpExists=false;
			fpiExists=false;
			feExists=false;
			feiExists=false;
			cExists=false;
			ciExists=false;
			cpExists=false;
			cpiExists=false;
			ceExists=false;
			ceiExists=false;
			bExists=false;
			biExists=false;
			bpExists=false;
			bpiExists=false;
			beExists=false;
			beiExists=false;
			jExists=false;
			jpExists=false;
			jeExists=false;
			thetaExists=false;
			kExists=false;			
		}
	}
	#endregion
	
}
	/// <summary>
	/// The constructor builds a default instance of each of the four constant groups, so none is
	/// null unless a setter assigns null.
	/// </summary>
	public class MaterialConstants
	{
		ElasticConstants eC;
		BackStressConstants bSC;
		FlowRuleConstants fRC;
		HardeningRuleConstants hRC;
#region class properties
		public ElasticConstants EC
		{
			get
			{
				return eC;
			}
			set
			{
				eC=value;
			}
		}
		public BackStressConstants BSC
		{
			get
			{
				return bSC;
			}
			set
			{
				bSC=value;
			}
		}
		public FlowRuleConstants FRC
		{
			get
			{
				// Each read of FRC first hands it the current EC, so a replacement EC reaches the
				// flow rule on the next FRC read.
				fRC.EC=EC;
				return fRC;
			}
			set
			{
				fRC=value;
			}
		}
		public HardeningRuleConstants HRC
		{
			get
			{
				return hRC;
			}
			set
			{
				hRC=value;
			}
		}
#endregion class properties

		public MaterialConstants()
		{
			eC=new ElasticConstants();
			bSC=new BackStressConstants();
			fRC=new FlowRuleConstants();
			hRC=new HardeningRuleConstants();
		}
	}
	/// <summary>
	/// Stores GE and NuE. KappaE and EE are recomputed from them on every read and have no setters.
	/// </summary>
	public class ElasticConstants
	{
		Stress.PrimaryVariables pV;
		double gE;		
		double nuE;
		double kappaE;
		double eE;

		public Stress.PrimaryVariables PV
		{
			get
			{
				return pV;
			}
			set
			{
				pV=value;
			}
		}
		public double GE {
			get{
				return gE;
			}
			set{
				gE=value;
			}
		
		}
		public double NuE
		{
			get{
				return nuE;
			}
			set{
				nuE=value;
			}
		}
		public double KappaE 
		{
			get{
				// The defaults GE = 300 and NuE = 0.4 give 2*300*1.4/(3*0.2) = 1400. NuE = 0.5
				// makes the denominator zero, and a positive GE then gives an infinite value.
				kappaE=2*GE*(1+NuE)/(3*(1-2*NuE));
				return kappaE;
			}
		}	
		public double EE 
		{
			get{
				// The defaults give 2*300*1.4 = 840.
				eE=2*GE*(1+NuE);
				return eE;
			}
		}

		public ElasticConstants()
		{
			gE=300;
			nuE=0.4;
		}
	}
}
