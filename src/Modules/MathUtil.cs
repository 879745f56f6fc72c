using System;
using System.Windows;
using System.Xml.XPath;

using MjLib;
using Garbenix.DbObject;
using MjWpfForms;
using Garbenix.Modules;
using Newtonsoft.Json;


namespace Garbenix.Modules
{
  internal static class MathUtil
  {
    /// <summary>
    /// 소수 이하 n자리 올림
    /// </summary>
    public static double RoundUp(double input, int places)
    {
      // Scales so the wanted digit sits just left of the point; places = 2 gives c = 100, so 1.231
      // becomes 123.1, ceils to 124, and returns 1.24. The scaled value is first rounded to 9
      // places so binary noise does not count: 1.1 * 10 is 11.000000000000002, not above 11.
      double c = Math.Pow(10,Convert.ToDouble(places));
      return Math.Ceiling(Math.Round(input * c, 9)) / c;
    }

    /// <summary>
    /// 소수 이하 n자리 버림
    /// </summary>
    public static double RoundDown(double input, int places)
    {
      // Same scaling as RoundUp but floors instead, so 1.239 with places = 2 gives 1.23; negative
      // inputs move away from zero. Rounded first like RoundUp: 0.29 * 100 is 28.999999999999996.
      double c = Math.Pow(10,Convert.ToDouble(places));
      return Math.Floor(Math.Round(input * c, 9)) / c;
    }

  } // end static class MathUtil
} // end namespace Garbenix.Modules
