using System;
using DeformationSim;

namespace DeformationSimExample
{
	/// <summary>
	/// The library's example: plane-stress simple shear of the default material, sheared to
	/// gamma = 0.05 over 50 s at 25 C.
	/// </summary>
	class Program
	{
		static void Main()
		{
			int n = 51;
			PlaneStressSimpleShear shear = new PlaneStressSimpleShear();
			shear.NumberOfData = n;
			shear.Time = new double[n];
			shear.Theta = new double[n];
			shear.Gamma = new double[n];
			for (int i = 0; i < n; i++)
			{
				shear.Time[i] = i;
				shear.Theta[i] = 25.0;
				shear.Gamma[i] = 0.001 * i;
			}
			shear.MaterialConst = new MaterialConstants();

			shear.EvaluateResponse();

			Console.WriteLine("time (s), gamma, shear stress T[0,1]");
			// Each step reads two steps ahead, so the last two have no stress
			for (int i = 0; i < n - 2; i++)
				Console.WriteLine(shear.Time[i] + ", " + shear.Gamma[i] + ", " + shear.T[i].Values[0, 1]);
		}
	}
}
