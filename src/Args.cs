/*
 * Parses command-line arguments into a required input file name and an optional output file name.
 */
namespace rf
{
    using System;

    internal class Args
    {
        public string InputFile;
        public string OutputFile;

        /// <summary>
        /// A null array returns null, while an empty array throws; any arguments past the second
        /// are ignored.
        /// </summary>
        public static Args Create(string[] args)
        {
            Args ret = null;

            if (args != null)
            {
                if (args.Length > 0)
                {
                    ret = new Args();

                    ret.InputFile = args[0];
                }
                else
                {
                    throw new ApplicationException("Invalid args (requires at least an input file)");
                }

                if (args.Length > 1)
                {
                    ret.OutputFile = args[1];
                }
                else
                {
                    // With only {"a.bin"} given, the output falls back to the relative name temp.
                    ret.OutputFile = "temp";
                }
            }

            return ret;
        }
    }
}
