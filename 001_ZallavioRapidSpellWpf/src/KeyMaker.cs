/*
 * Builds a trial key in the layout K.rk reads: year-month-day|VXT| plus a random number under
 * 900000. Each ASCII byte is shifted by transform and written as two uppercase hex digits, and the
 * sum of the shifted bytes modulo 10 is appended as the last digit.
 */
using System;
using System.Text;

namespace Zallavio.RapidSpell.Wpf
{
    class KeyMaker
    {
        static Random r = new Random();
        static int x = 7;
        static int trans_counter = 7;

        private static byte transform(byte b) 
        {
            trans_counter++;
            if (trans_counter > 20)
            {
                trans_counter = 0;
            }
            return (byte)(((b - 32 + x + trans_counter) % 95)+32);
        }

        internal static string MakeTempKey(int x)
        {
            trans_counter = 7;
            DateTime dt = DateTime.Now;

            // The parameter x hides the static field here, so it only counts days; transform still
            // adds the field's value 7.
            DateTime expirydate = dt.AddDays(x);
            string text = expirydate.Year + "-" + expirydate.Month + "-" + expirydate.Day + "|VXT|";
            text += r.Next(900000);
            string ret = "";
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text.ToString());
            int checksum = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = transform(bytes[i]);

                ret += string.Format("{0:X2}", bytes[i]);
                checksum += bytes[i];
            }
            (ret) += (checksum % 10);

            return ret;
        }
    }
}
