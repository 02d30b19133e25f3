namespace rf
{
    using System;
    using System.IO;

    /// <summary>
    /// Entry point class; prints any argument or I/O error message and continues, so the process
    /// exits normally even on failure.
    /// </summary>
    internal class Program
    {
        /// <summary>
        /// Create a file which has all the bytes of a source file in descending order from ending to beginning
        /// </summary>
        private static void Main(string[] args)
        {
            // Stays null when argument parsing throws, which skips processing.
            Args a = null;

            try
            {
                a = Args.Create(args);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            if (a != null)
            {
                process(a);
            }
        }

        /// <summary>
        /// Returns false after printing the error; Main ignores the result.
        /// </summary>
        private static bool process(Args args)
        {
            bool ret = false;

            try
            {
                // read entire file in one go
                var allBytes = File.ReadAllBytes(args.InputFile);

                // write all bytes in descending order from end to start
                using (var bw = new BinaryWriter(File.Create(args.OutputFile)))
                {
                    // Counts down from the last index, so a 3-byte file A B C is written as C B A;
                    // an empty file yields an empty output.
                    for (long i = allBytes.Length - 1; i >= 0; i--)
                    {
                        bw.Write(allBytes[i]);
                    }

                    bw.Flush();
                }
                // Only reached once the writer is disposed, so true means the whole reversed copy
                // was written.
                ret = true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return ret;
        }
    }
}
