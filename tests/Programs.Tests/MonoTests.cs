using System.IO;
using System.Linq;
using Xunit;

namespace Programs.Tests
{
    /// <summary>
    /// The net48 programs run under Mono. Needs the Debian packages mono-complete and xvfb
    /// (xvfb-run), and unshare/ip (util-linux, iproute2) with root for the simulator.
    /// Each test builds its part into a folder of its own first.
    /// </summary>
    [Trait("Needs", "Mono")]
    public class MonoTests
    {
        [Fact]
        public void Validator_StartsUnderMonoAndXvfb()
        {
            var output = TestSupport.BuildPart("DradeZa.Validator/DradeZa.Validator.csproj", "DradeZa.Validator");

            // The window must still be up when timeout ends it (exit code 124).
            var result = TestSupport.Run("xvfb-run -a sh -c 'timeout 10 mono DradeZa.Validator.exe; echo exit=$?'", output);

            Assert.Contains("exit=124", result.Output);
            Assert.DoesNotContain("Exception", result.Output);
        }

        /// <summary>
        /// Builds the simulator and a small driver against it, then runs the driver in a network
        /// namespace of its own (the server listens on all addresses of port 1008).
        /// </summary>
        private static string[] RunSimulatorDriver(string[] logLines, string driverArguments)
        {
            var output = TestSupport.BuildPart("Simulator/Simulator.csproj", "Simulator");
            var compile = TestSupport.Run("mcs -r:Simulator.exe -r:Prism.Wpf.dll -out:SimulatorDriver.exe \"" + Path.Combine(TestSupport.RepoRoot, "tests", "Programs.Tests", "MonoDriver", "SimulatorDriver.cs") + "\"", output);
            Assert.True(compile.ExitCode == 0, compile.Output);
            var logs = TestSupport.NewFolder();
            File.WriteAllLines(Path.Combine(logs, "01.tlo"), logLines);

            var result = TestSupport.Run("unshare -n sh -c 'ip link set lo up && mono SimulatorDriver.exe \"" + logs + "\" " + driverArguments + "'", output, 120);

            Assert.True(result.ExitCode == 0, result.Output);
            return result.Output.Split('\n').Select(x => x.TrimEnd('\r')).ToArray();
        }

        [Fact]
        public void Simulator_ReplaysTheNextLogToTheClient()
        {
            var lines = RunSimulatorDriver(new[]
            {
                "T:2024.03.01 10:00:00.000 R: START 1 ",
                "a line without a message marker",
                "T:2024.03.01 10:00:00.100 X:SCORE 1 5.50",
                "S:at the start of the line, so not sent",
                "T:2024.03.01 10:00:00.200 S:END 1"
            }, "5 3");

            Assert.Contains("FILE 01.tlo", lines);
            Assert.Contains("STATE Client Connected", lines);
            Assert.Equal(new[] { "RECV START 1", "RECV SCORE 1 5.50", "RECV END 1" }, lines.Where(x => x.StartsWith("RECV")));
            var text = lines.Single(x => x.StartsWith("TEXT "));
            Assert.Contains("Simulation started.", text);
            Assert.Contains("(5/5)", text);
            Assert.EndsWith("Simulation completed.|", text);
        }

        [Fact]
        public void Simulator_StopAbortsTheReplay()
        {
            var log = Enumerable.Range(1, 20).Select(i => "T:2024.03.01 10:00:00.000 R:LINE " + i).ToArray();

            var lines = RunSimulatorDriver(log, "300 1 stop");

            Assert.Contains("RECV LINE 1", lines);
            Assert.Contains("AFTERSTOP none", lines);
            var text = lines.Single(x => x.StartsWith("TEXT "));
            Assert.EndsWith("Simulation stoped.|", text);
            Assert.DoesNotContain("Simulation completed.", text);
        }
    }
}
