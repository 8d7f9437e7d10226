/*
 * Fuses two distance readings into one value. Each reading is weighted by its exposure: lower
 * exposure gives a higher weight. A large gap between the two exposures shifts more weight toward
 * the reading with the lower exposure. The result then lies between the two measurements, or at
 * their midpoint when the weights are equal.
 */
namespace Scanner
{
    public class Sensor2 : Sensor
    {
        #region functions
        /// <summary>
        /// A zero wMeasure counts as a missing reading, so the other measurement is returned
        /// unchanged. When both are zero, the result is 0.
        /// </summary>
        public static ushort Compare(RF60x_UDP_VALUE2 value1, RF60x_UDP_VALUE2 value2)
        {
            ushort returnValue = 0;
            if (value1.wMeasure == 0)
            {
                returnValue = value2.wMeasure;
                return returnValue;
            }
            if (value2.wMeasure == 0)
            {
                returnValue = value1.wMeasure;
                return returnValue;
            }
            float veight1 = 1;
            float veight2 = 1;
            if (value1.wExpos > 64000)
                value1.wExpos = 64000;
            if (value2.wExpos > 64000)
                value2.wExpos = 64000;
            // Weight falls linearly with exposure and is expressed as a percent. Exposure 0 gives
            // 100, 7000 gives 90, and the clamped maximum of 64000 gives about 8.6.
            veight1 = (70000 - value1.wExpos) / 70000.0f * 100.0f;
            veight2 = (70000 - value2.wExpos) / 70000.0f * 100.0f;
            float difference = (float)value2.wMeasure - value1.wMeasure;
            float diff = 0;
            float difExpo = (float)value2.wExpos - value1.wExpos;
            // difExpo is value2's exposure minus value1's, and any gap of exactly 0 takes the else
            // branch. With exposures 0 and 40000, w1=100 and w2≈42.9. The gap exceeds 30000, so w1
            // becomes about 128.6 and is capped to 99, while w2 becomes about 14.3.
            if (difExpo > 0)
            {
                if ((difExpo > 30000) && (difExpo > 3000))
                {
                    veight1 += 1.0f * veight2 * 2 / 3;
                    veight2 /= 3.0f;
                }
                if ((difExpo <= 30000) && (difExpo > 10000))
                {
                    veight1 += 1.0f * veight2 / 3;
                    veight2 = veight2 * 2 / 3;
                }
                if (veight1 > 99)
                    veight1 = 99;
                if (veight2 < 1)
                    veight2 = 1;
            }
            else
            {
                // Mirror of the branch above, moving weight from value1 to value2. When exposures
                // are equal, only the clamps apply, so two exposures of 0 leave w2 at 99 and w1 at
                // 100.
                if ((difExpo < -30000) && (difExpo < -3000))
                {
                    veight2 += 1.0f * veight1 * 2 / 3;
                    veight1 /= 3.0f;
                }
                if ((difExpo >= -30000) && (difExpo < -10000))
                {
                    veight2 += 1.0f * veight1 / 3;
                    veight1 = veight1 * 2 / 3;
                }
                if (veight2 > 99)
                    veight2 = 99;
                if (veight1 < 1)
                    veight1 = 1;
            }
            // Both branches compute the same expression: midpoint + (m2 − m1)·(w1 − w2)/200. For
            // m1=1000, m2=2000 and w1=w2=90, the terms are 1000+900 and 2000−900, giving 1500. If
            // w1 exceeds w2, the result moves toward m2.
            if (difference > 0)
            {
                diff = difference / 100;
                returnValue = (ushort)((value1.wMeasure + diff * veight1 + (value2.wMeasure - diff * veight2)) / 2);
            }
            else
            {
                diff = -difference / 100;
                returnValue = (ushort)((value1.wMeasure - diff * veight1 + (value2.wMeasure + diff * veight2)) / 2);
            }
            // The fused value is capped at 64000, the same ceiling used for exposures.
            if (returnValue > 64000)
                returnValue = 64000;
            return returnValue;
        }
        #endregion
    }
}
