/*
 * Checks the ucAdvLogger control. Log_Rows writes one info, one warning, one error and one
 * exception row, and Rows reads the control's single ListView back as colour and text columns.
 * With a wwLog set through Set_Component, the four rows must also appear among the lines
 * Stand.Logged captures. Without one, each row must be followed by a failure row.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AdvLogger;
using Logger_Ultimate;
using Xunit;

namespace Platform_Remover.Tests
{
    [Collection("Stand")]
    public class AdvLoggerTests
    {
        /// <summary>Each row of the control: back colour, fore colour, component, code, message.</summary>
        static string[][] Rows(ucAdvLogger logger)
        {
            // Only sub-items 2 to 4 are read; Single throws if the control ever holds more than
            // one ListView.
            return Stand.All(logger).OfType<ListView>().Single().Items.Cast<ListViewItem>()
                .Select(item => new[] { item.BackColor.Name, item.ForeColor.Name, item.SubItems[2].Text, item.SubItems[3].Text, item.SubItems[4].Text }).ToArray();
        }

        /// <summary>
        /// Returns the caught exception so that callers can build the expected text from its
        /// TargetSite and StackTrace, which exist only after the throw.
        /// </summary>
        static Exception Log_Rows(ucAdvLogger logger)
        {
            logger.Info("info", "U1");
            logger.Warning("warning", "U2");
            logger.Error("error", "U3");
            try
            {
                throw new InvalidOperationException("boom");
            }
            catch (Exception ex)
            {
                logger.Exception("exception", ex, "U4");
                return ex;
            }
        }

        [Fact]
        public void Rows_take_their_colours_and_reach_the_wwLog()
        {
            using (ucAdvLogger logger = new ucAdvLogger())
            {
                logger.Set_Component("Panel", new wwLog("Panel", Guid.NewGuid()));
                Exception ex = null;
                // The assignment inside the lambda keeps the exception for the expectations below;
                // ex stays null until Logged has run the action.
                string[] logged = Stand.Logged(() => ex = Log_Rows(logger));

                string sException = "exception Method " + ex.TargetSite + " PDB info: " + ex.StackTrace;
                // The first two rows come before the four logged here, so they are skipped.
                Assert.Equal(new[]
                {
                    new[] { "White", "WindowText", "Panel", "U1", "info" },
                    new[] { "Yellow", "WindowText", "Panel", "U2", "warning" },
                    new[] { "Red", "White", "Panel", "U3", "error" },
                    new[] { "DarkRed", "White", "Panel", "U4", sException },
                }, Rows(logger).Skip(2));
                // The exception reaches the wwLog as two Error lines: one with the type name,
                // context and message, and one with method and stack. Everything up to the first
                // tab of each captured line is cut before comparing.
                Assert.Equal(new[]
                {
                    "Info\tPanel\tU1 | info",
                    "Warning\tPanel\tU2 | warning",
                    "Error\tPanel\tU3 | error",
                    "Error\tPanel\tU4 | InvalidOperationException: " + sException + " boom",
                    "Error\tPanel\tU4 : Exception info: Method " + ex.TargetSite + " PDB info: " + ex.StackTrace,
                }, logged.Select(line => line.Substring(line.IndexOf('\t') + 1)));
            }
        }

        [Fact]
        public void Without_a_wwLog_each_row_is_followed_by_a_white_WL_row()
        {
            using (ucAdvLogger logger = new ucAdvLogger())
            {
                Log_Rows(logger);

                string[][] rows = Rows(logger);
                // The start row Ini01 gets its own WL01, and so does U1, so WL01 appears twice
                // before the count moves on to WL02.
                Assert.Equal(new[] { "Ini01", "WL01", "U1", "WL01", "U2", "WL02", "U3", "WL03", "U4", "WL04" }, rows.Select(row => row[3]));
                // The odd indexes are the failure rows; their component is default, whatever
                // component the row before them carried.
                Assert.All(rows.Where((row, i) => i % 2 == 1), row => Assert.Equal(new[] { "White", "default", "Failed to log to Wonderware logger wwLog_ == null" }, new[] { row[0], row[2], row[4] }));
                Assert.StartsWith("Initilized logger control  Logger Control version: 1.0.", rows[0][4]);
            }
        }
    }
}
