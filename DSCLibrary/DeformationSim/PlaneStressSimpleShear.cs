using System;
using LinearAlgebra;

namespace DeformationSim
{
	public partial class PlaneStressSimpleShear
	{
		/// <summary>
		/// Allocates the histories. F is the simple-shear gradient for each gamma, with [2,2]
		/// starting at 1 until CalculateAStress adjusts it; Fp starts as the identity and k as 0.
		/// </summary>
		public override void Initialize()
		{
			t = new Matrix[numberOfData];
			f = new Matrix[numberOfData];
			fp = new Matrix[numberOfData];
			k = new Double[numberOfData];
			Jp = new Double[numberOfData];

			for (int i=0; i<numberOfData; i++)
			{
				f[i] = new Matrix(3,3);
				f[i].Identity();
				f[i].Values[0,1] = gamma[i];

				fp[i] = new Matrix(3,3);
				fp[i].Identity();
				k[i] = 0.0;
			}
		}
	}
}
