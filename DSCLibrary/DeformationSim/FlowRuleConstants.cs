/*
 * Holds the coefficient sets for two flow-rule parameters and recomputes each parameter from them
 * on every read. Callers supply the current magnitude through Mag and the primary variables
 * through PV, and both should be set before reading. Beta1 combines mag, pV.k and the elastic
 * KappaE, while Beta3 uses only mag and KappaE. A value written through the Beta1 or Beta3 setter
 * is overwritten by the next read.
 */
using System;

namespace DeformationSim
{
    public class FlowRuleConstants
    {
        private double beta1;
        private double beta3;

        private double[] beta1Ci;
        private double[] beta3Ci;

        private Stress.PrimaryVariables pV;
        private double mag;
        private ElasticConstants eC;

        public ElasticConstants EC
        {
            get { return eC; }
            set { eC = value; }
        }
        public double Beta1
        {
            get { Beta1Function(); return beta1; }
            set { beta1 = value; }
        }
        public double Beta3
        {
            get { Beta3Function(); return beta3; }
            set { beta3 = value; }
        }
        public double [] Beta1Ci{
            get { return beta1Ci; }
            set { beta1Ci = value; }
        }
        public double [] Beta3Ci{
            get { return beta3Ci; }
            set { beta3Ci = value; }
        }
        public Stress.PrimaryVariables PV{
            set { pV = value; }
        }
        public double Mag{
            set { mag = value; }
        }
        public FlowRuleConstants(){
            eC = new ElasticConstants();
            beta1Ci = new double[3];
            beta1Ci[0] = 0.22;
            beta1Ci[1] = 0.33; 
            beta1Ci[2] = 2.0;

            beta3Ci = new double[5];
            beta3Ci[0] = 0.00001;
            beta3Ci[1] = 0.001;
            beta3Ci[2] = 0.1;
            beta3Ci[3] = 25.0;
            beta3Ci[4] = 150.0;
        }
        /// <summary>
        /// Beta1 is a root term in |mag| plus a saturating term in k, both divided by (1 + mag);
        /// with mag = 0 it reduces to 0.33 * (1 - exp(-2 * k)), so k = 0 gives 0.
        /// </summary>
        private void Beta1Function(){
            double secondaryPower = Math.Sqrt(Math.Abs(mag))/eC.KappaE;
            double firstBase = 1.0 * Math.Pow(secondaryPower, 0.5);
            double secondBase = 1.0 / (1.0 + mag);

            beta1 = beta1Ci[0] * firstBase * secondBase;
            beta1 += beta1Ci[1] * (1.0 - Math.Exp(-beta1Ci[2] * pV.k)) * secondBase;
        }
        private void Beta3Function(){
            double powerHolder = Math.Sqrt(Math.Abs(mag)) / eC.KappaE;
            double powerTerm = 10 * powerHolder;
            // frontTerm grows without bound as powerTerm nears 1, that is as sqrt(|mag|) nears
            // KappaE / 10; with mag = 0, Beta3 is 0.00001 / KappaE.
            double frontTerm = 1.0 / (1.0 - powerTerm);

            beta3 = beta3Ci[0] + beta3Ci[1] * powerTerm + beta3Ci[2] * powerTerm * powerTerm +
                    beta3Ci[3] * powerTerm * powerTerm * powerTerm + beta3Ci[4] * powerTerm * powerTerm * powerTerm * powerTerm;
            beta3 = beta3 * frontTerm / eC.KappaE;
        }
    }
}
