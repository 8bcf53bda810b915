using System;
using LinearAlgebra;

namespace DeformationSim
{
	/// <summary>
	/// Base class for loading conditions
	/// </summary>
	public abstract class LoadingCondition
	{
		///<summary>
		/// Loading type
		///</summary>
		public enum LoadingTypes: int				
		{
			PlaneStressSimpleShear,			
			PlaneStrainSimpleShear,				
			TensileTest
		}
		
		protected Int32		numberOfData;
		protected Double[]	time, theta, gamma, tau;
		protected Matrix[]	t, f;
		protected Double[]	k, Jp;
		protected Matrix[]	fp;
		protected MaterialConstants	mC;

		public Int32 NumberOfData
		{
			set {numberOfData=value;}
			get {return numberOfData;}
		}

		public Double[] Time
		{
			set {time = value;}
			get {return time;}
		}

		public Double[] Theta
		{
			set {theta = value;}
			get {return theta;}
		}

		public Double[] Gamma
		{
			set {gamma = value;}
			get {return gamma;}
		}

		public Double[] Tau
		{
			set {tau = value;}
			get {return tau;}
		}

		public Matrix[] T
		{
			get {return t;}
		}

		public Matrix[] F
		{
			get {return f;}
		}

		public Matrix[] Fp
		{
			get {return fp;}
		}

		public MaterialConstants MaterialConst
		{
			set {mC = value;}
			get {return mC;}
		}

		public abstract void Initialize();
		public abstract void EvaluateResponse();
	}

	/// <summary>
	/// Plane stress condition simple shear
	/// </summary>
	public partial class PlaneStressSimpleShear : LoadingCondition
	{
		/// <summary>
		/// Simple constructor
		/// </summary>
		public PlaneStressSimpleShear()
		{
		}

		/// <summary>
		/// evaluate response subjected to the time history load
		/// </summary>
		public override void EvaluateResponse()
		{
			Initialize();

			Stress st = new Stress();
			st.MaterialConst = mC;
			
			// Stops at numberOfData-2 because each step reads the entries at i+1 and i+2.
			for (int i=0; i<numberOfData-2; i++)	// n
			{
				double dt1 = time[i+1]-time[i];
				double dt2 = time[i+2]-time[i+1];

				Matrix fDot;
				double thetaDot;

				if (i==0)
				{
					fDot = (f[i+1]-f[i])/dt1;
					thetaDot = (theta[i+1]-theta[i])/dt1;
				}
				else
				{
					double dt0 = time[i]-time[i-1];
					// A weighted central difference for uneven steps. With dt0 = 1 and dt1 = 2,
					// this gives (2·backward + 1·forward)/3.
					fDot = (dt1*(f[i]-f[i-1])/dt0 + dt0*(f[i+1]-f[i])/dt1)/(dt0+dt1);
					thetaDot = (dt1*(theta[i]-theta[i-1])/dt0 + dt0*(theta[i+1]-theta[i])/dt1)/(dt0+dt1);
				}

				//	get fp, F, k, theta at the current step
				
				Stress.PrimaryVariables PVn = new Stress.PrimaryVariables();
				PVn.F = f[i];
				PVn.Fp = fp[i];
				PVn.k = k[i];
				PVn.Theta = theta[i];
				Jp[i] = PVn.Jp;

				//	calculate the Cauchy stress at the current step

				Matrix TCn;
				// CalculateAStress changes PVn.F[2,2] so that the through-thickness stress is
				// about zero. The adjusted F is written back and carried into the next two steps.
				CalculateAStress(ref PVn, out TCn);

				t[i] = TCn;
				f[i] = PVn.F;

				//	set the next steps

				f[i+1].Values[2,2] = f[i].Values[2,2];
				f[i+2].Values[2,2] = f[i].Values[2,2];

				//	get the rate of the microplastic deformation at current step


				Matrix DKDt;
				double DPDt;
				st.FpDotSub(ref PVn, fDot, thetaDot, out DKDt, out DPDt);

				Matrix DKDt2 = new Matrix(3,3);
				DKDt2.Zero();
				Double DPDt2 = 0.0;

				// Alpha = 0.5 averages the rates at the start and end of the step, which makes the
				// corrector a trapezoidal update.
				Double Alpha = 0.5;
				Double Beta = 1.0 - Alpha;

				//	Newton iteration 
				int iterNum=0;
				// A step more than five times longer than the next one takes the predictor alone.
				if (dt1 <= 5*dt2)
				{
					iterNum=7;
				}
				else 
				{
					iterNum=1;
				}

				for (int j=0; j<iterNum; j++)	// 0 = predictor, j>0 = corrector
				{
					//		set the primary variables at the next step

					if (j==0)
					{
						// Predictor: an explicit Euler step. Later passes correct it with the rate
						// computed at i+1.
						fp[i+1] = fp[i] + DKDt*dt1;
						k[i+1] = k[i] + DPDt*dt1;
					}
					else
					{
						fp[i+1] = fp[i] + (Alpha*DKDt + Beta*DKDt2 )*dt1;
						k[i+1] = k[i] + (Alpha*DPDt + Beta*DPDt2 )*dt1;
					}

					//		get the primary variables at the next 

					Matrix fDotNext = (dt2*(f[i+1]-f[i])/dt1 + dt1*(f[i+2]-f[i+1])/dt2)/(dt1+dt2);
					double thetaDotNext = (dt2*(theta[i+1]-theta[i])/dt1 + dt1*(theta[i+2]-theta[i+1])/dt2)/(dt1+dt2);

					Stress.PrimaryVariables PVnext = new Stress.PrimaryVariables();
					PVnext.F = f[i+1];
					PVnext.Fp = fp[i+1];
					PVnext.k = k[i+1];
					PVnext.Theta = theta[i+1];
					
					Jp[i+1] = PVnext.Jp;

					//		calculate the Cauchy stress at the next step
					Matrix TCnext;
					CalculateAStress(ref PVnext, out TCnext);

					//		get the rate of the microplastic deformation

					f[i+1].Values[2,2] = PVnext.F.Values[2,2];
					st.FpDotSub(ref PVnext, fDotNext, thetaDotNext, out DKDt2, out DPDt2);
				}
			}
		}

		/// <summary>
		/// Secant iteration on F[2,2] toward zero normal stress T[2,2]. The slope is found by
		/// perturbing F by dF. It gives up silently after 10 tries, leaving the last TC and PV.
		/// </summary>
		private void CalculateAStress(ref Stress.PrimaryVariables PV, out Matrix TC)
		{
			int maxIteration = 10;
			Double Error = 0.0000000001;
			Double dF = 0.0000000001;
			Double StressTolerance = 0.000001;

			Stress st = new Stress();
			st.MaterialConst = mC;

			TC = st.CauchyStress(ref PV);

			if (Math.Abs(TC.Values[2,2]) > Error)
			{
				Double S1 = TC.Values[2,2];
				Double S2;
				Stress.PrimaryVariables Sub = new Stress.PrimaryVariables(PV);

				for (int k=0; k<maxIteration; k++)
				{
					Matrix temp = new Matrix(PV.F);
					Matrix temp2 = new Matrix(PV.F);
					temp2.Values[2,2] += dF;
					Sub.F = temp2;
					Matrix TC2 = st.CauchyStress(ref Sub);
					S2 = TC2.Values[2,2];

					if (Math.Abs(S2-S1) < Error) 
					{
						// A flat stress response would divide by zero below, so the application
						// shuts down and the iteration stops here, leaving the last TC and PV.
						System.Windows.Forms.MessageBox.Show("Newton method singular", "Shear stress calculation error!");
						System.Windows.Forms.Application.Exit();
						return;
					}
					
					Double DF = S1 * dF;
					// This step works out to −S1·dF/(S2−S1), a secant step taken from the current
					// F[2,2].
					DF = -1.0 / (S2/DF - S1/DF);

					temp.Values[2,2] += DF;
					PV.F = temp;
					TC = st.CauchyStress(ref PV);

					if (Math.Abs(TC.Values[2,2]) < StressTolerance) 
					{
						return;
					}

					S1 = TC.Values[2,2];
				}
			}
		}

	}

}
