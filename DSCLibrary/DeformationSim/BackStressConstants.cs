using System.Linq;

namespace DeformationSim{
    public class BackStressConstants{
        private Stress.PrimaryVariables pV;
        private double tauBN;               //rolling structural resistance
        private double gBN;                 //internal structure modulus
        private double eBN;                 //must calculated from the other fields. The value for BackStressConstants::E are inputs.
        private double gBInf;
        private double nuB;
        private double kappaB;  //must calculated from the other fields. The value for BackStressConstants::nuB are an input.

        public Stress.PrimaryVariables PV{
            get { return pV; }
            set { pV = value; }
        }
        public double TauBN{
            // Recomputed from PV.Theta on every read, so anything assigned through the setter is
            // replaced on the next get.
            get { TauBNFunc(); return tauBN; }         
            set { tauBN = value; }
        }
        public double GBN{
            get { return gBN; }                     
            set { gBN = value; }
        }
        public double GBInf{
            get { return gBInf; }                     
            set { gBInf = value; }
        }
        public double NuB{
            get { return nuB; }
            set { nuB = value; }
        }
        public double KappaB{
            // Derived from GBN and NuB on each read. Defaults give 2*25*1.4/(3*0.2) = 116.67. NuB
            // = 0.5 divides by zero.
            get { kappaB = 2 * GBN * (1 + NuB) / (3 * (1 - 2 * NuB)); return kappaB; }
        }
        public double EBN{
            // Defaults give 2*25*1.4 = 70.
            get { eBN = 2 * GBN * (1 + NuB); return eBN; }
        }
        public BackStressConstants(){
            pV = new Stress.PrimaryVariables();
            nuB = 0.4; //final value 0.4
            gBN = 25.0; //final value 25.0
            // Only sets the field; the KappaB getter recomputes it anyway.
            kappaB = 2 * gBN * (1 + nuB) / (3 * (1 - 2 * nuB));
            gBInf = 0.4; //final
        }
        /// <summary>
        /// The two linear pieces meet at the breakpoint Theta = 97.864, where both give about
        /// 5.276, so tauBN is continuous there.
        /// </summary>
        private void TauBNFunc(){
            //this is a piecewise approximation
            //range of primary variables for when tauBN comes into effect.
            if (pV.Theta <= 97.86413498){
                tauBN = 10 * (1.428 - 0.0092 * pV.Theta); //final Values
            }
            else{
                // This piece reaches zero near Theta = 102.1 and goes negative above it.
                tauBN = 10 * (12.651 - 0.12388 * pV.Theta); //final values
            }
        }
    }
}
