/*
 * A FileStream that shifts the bytes it returns down by MAGIC_NUMBER, modulo 256, so data stored
 * with the opposite shift reads back as plain bytes; writes are not changed.
 */
using System.IO;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Allows transparent opening of dictionaries, custom dictionaries, suggestIgnore files, etc
    /// </summary>
    class DecodedFileStream : FileStream 
    {
        private int MAGIC_NUMBER = 50;
        public DecodedFileStream(string path, FileMode mode, FileAccess access) : base(path,mode,access)
        {
        }

        public override int Read(byte[] array, int offset, int count)
        {
            int j=base.Read(array, offset, count);
            for (int i = offset; i < count; i++)
            {
                array[i] = (byte)((array[i] - MAGIC_NUMBER) % 256);
            }
           return j;
        }

        public override int ReadByte()
        {
            int i = base.ReadByte();
            if (i != -1)
            {
                // For a stored 40 this gives (40 - 50 + 256) % 256 = 246; the -1 that marks end of
                // stream is passed on unshifted.
                return (i - MAGIC_NUMBER + 256)%256;
            }
            else
            {
                return -1;
            }
        }
    }
}
