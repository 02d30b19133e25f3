/*
 * Tests launch the built rf.dll through dotnet, in a new temporary directory that serves as its
 * working directory, and check its exit code, its standard output and the files it leaves behind.
 * The shared run helper passes the arguments and returns the exit code and the captured text. The
 * tests cover byte-reversed output to a named or default file, and the error messages for missing
 * arguments or a missing input.
 */
namespace rf.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Runs the built program as a user does, in a fresh temporary folder as its working directory.
    /// </summary>
    public class ProgramTests
    {
        [Fact]
        public void ReversesIntoNamedOutput()
        {
            // Each test makes its own directory, so relative names like "in.bin" resolve there and
            // tests can't see each other's files.
            var dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllBytes(Path.Combine(dir, "in.bin"), new byte[] { 1, 2, 0, 255 });
            File.WriteAllBytes(Path.Combine(dir, "empty.bin"), new byte[0]);

            // Reversal example: {1, 2, 0, 255} becomes {255, 0, 2, 1}, covering both extreme byte
            // values.
            Assert.Equal(0, run(dir, out _, "in.bin", "out.bin"));
            Assert.Equal(new byte[] { 255, 0, 2, 1 }, File.ReadAllBytes(Path.Combine(dir, "out.bin")));

            // Writing the empty input to the same out.bin must leave it empty, so an existing
            // output is truncated, not kept.
            Assert.Equal(0, run(dir, out _, "empty.bin", "out.bin"));
            Assert.Empty(File.ReadAllBytes(Path.Combine(dir, "out.bin")));
        }

        [Fact]
        public void DefaultOutputReplacesTemp()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllBytes(Path.Combine(dir, "in.bin"), new byte[] { 1, 2, 3 });
            // The five bytes in "temp" outnumber the three in the result, so an exact three-byte
            // result proves the file was replaced.
            File.WriteAllBytes(Path.Combine(dir, "temp"), new byte[] { 9, 9, 9, 9, 9 });

            Assert.Equal(0, run(dir, out _, "in.bin"));
            Assert.Equal(new byte[] { 3, 2, 1 }, File.ReadAllBytes(Path.Combine(dir, "temp")));
        }

        [Fact]
        public void NoArgumentsPrintsErrorAndExitsZero()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;

            Assert.Equal(0, run(dir, out var output));
            Assert.Contains("Invalid args (requires at least an input file)", output);
            // An empty directory shows the program created no file on this error path.
            Assert.Empty(Directory.GetFiles(dir));
        }

        [Fact]
        public void MissingInputPrintsErrorAndWritesNothing()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;

            // The program still exits with 0 on this error, so only the output text reveals the
            // failure.
            Assert.Equal(0, run(dir, out var output, "missing.bin", "out.bin"));
            Assert.Contains("missing.bin", output);
            Assert.Empty(Directory.GetFiles(dir));
        }

        private static int run(string dir, out string output, params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { WorkingDirectory = dir, RedirectStandardOutput = true };
            // rf.dll is expected beside the test assembly, in AppContext.BaseDirectory.
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "rf.dll"));
            foreach (var arg in args)
            {
                info.ArgumentList.Add(arg);
            }

            using (var p = Process.Start(info))
            {
                // Standard output is read to its end before WaitForExit, so a full pipe buffer
                // can't leave the child blocked while the test waits.
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }
    }
}
