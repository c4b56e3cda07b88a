/*
 * Checks a license key string, read as hex byte pairs plus a final decimal checksum digit. Each
 * byte is shifted back within printable ASCII, and the text is split into fields on '|'. cLic is
 * the entry point and leaves its findings in trialDaysLeft and isTimeTrial. rk resets the shift
 * counter to 7, matching KeyMaker, so the byte sequence decodes in step.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace Zallavio.RapidSpell.Wpf
{
    class K
    {
        internal int trialDaysLeft= -1;
       internal bool isTimeTrial = true;//assume safety

        int x = 7;
        int trans_counter = 1;//number of shifts carried out during key generation

        private string rk(string k)
        {
            try
            {
                trans_counter = 7;
                // The digit is compared with the sum of the raw hex bytes modulo 10, taken before
                // they are shifted back.
                int checksum = short.Parse(k.Substring(k.Length - 1, 1));
                byte[] bytes = new byte[(k.Length - 1) / 2];
                char[] chars = new char[bytes.Length];
                int checkCounter = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    bytes[i] = byte.Parse(k.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                    checkCounter += bytes[i];
                    bytes[i] = invtransform(bytes[i]);
                }

                if (checkCounter % 10 != checksum)
                    return null;

                System.Text.Encoding.ASCII.GetDecoder().GetChars(bytes, 0, bytes.Length, chars, 0);
                return new string(chars);
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal bool cLic(string k) //Returns if the license is valid
        {
            try
            {
                string decryptedKey = rk(k);
            
                // A null from rk makes Split throw, and the catch turns that into false, as it
                // does for a key with too few fields or an unparsable date.
                if (decryptedKey.Split('|')[1] == "VX")
                {
                    isTimeTrial = false;
                    return true;
                }
                else if (decryptedKey.Split('|')[1] == "VXT")
                {
                    isTimeTrial = true;
                    string[] date = decryptedKey.Split('|')[0].Split('-');
                    DateTime expiry = new DateTime(int.Parse(date[0]), int.Parse(date[1]), int.Parse(date[2]));
                    TimeSpan timeLeft = expiry - DateTime.Now;
                    if (timeLeft.TotalDays < 0)
                        return false;

                    // Truncated, so an expiry 3.7 days away reports 3.
                    trialDaysLeft = (int)timeLeft.TotalDays;

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }


        private byte invtransform(byte b)
        {
            trans_counter++;
            if (trans_counter > 20)//if max trans_counter increases above 20 need to update in transform too
            {
                trans_counter = 0;
            }
            // Works on the 95 codes from 32 to 126. With the counter at 8, stored 80 becomes 80 -
            // 32 - 15 = 33, plus 32 gives 65, which undoes KeyMaker.transform for the first byte.
            int intb = (int)b - 32;
            intb -= (x + trans_counter);
            if (intb < 0)
                intb = 95 + intb;
            intb = intb + 32;

            return (byte)intb;
        }
    }
}
