/*
 * Plain public fields for one sensor reading: temperature, humidity, dew point, running max, min
 * and average, time stamp and two calibration offsets.
 */
namespace HUM232U.ClassModle
{
    /// <summary>
    /// 传感器数据
    /// </summary>
    public class CSensor
    {
        public double Temperature;
        public double HUM;
        public double Dew;
        public double TempMax;
        public double TempMin;
        public double TempAvg;
        public string Time = "";
        public double TempCorrection;
        public double HUMcorrection;
    }
}
