/*
 * Static holders shared across windows: the last temperature and humidity calibration values read
 * from the sensor, and two email flags.
 */
namespace HUM232U.ClassModle
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public class GlobalV
    {
        //传感器校验值
        public static class TEMPerHUMx
        {
            public static double TEMPerCal;
            public static double TEMPerHUMcal;
        }

        public static class EmailFlag
        {
            public static bool EmailAlarmSentFlag;
            public static bool EmailIntervalSendFlag;
        }
    }
}
