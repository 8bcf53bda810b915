/*
 * Holds three rejuvenation coefficients, which default to 0.004, 0 and 0; the getter returns the
 * array itself, so callers can edit it in place or replace it.
 */
namespace DeformationSim
{
    public class HardeningRuleConstants
    {
        private double[] rejuvinationCi;

        public double[] RejuvinationCi{
            get { return rejuvinationCi; }
            set { rejuvinationCi = value; }
        }
        public HardeningRuleConstants(){
            rejuvinationCi = new double[3];
            rejuvinationCi[0] = 0.004;
            rejuvinationCi[1] = 0.0;
            rejuvinationCi[2] = 0.0;
        }
    }
}
