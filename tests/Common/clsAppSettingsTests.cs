/*
 * Writes several settings, then clears the cached values by reflection so the next read has to
 * load them again, and checks that they come back unchanged.
 */
using System.Reflection;
using DaldaTra.Common;
using Xunit;

namespace dbView.Tests
{
    public class clsAppSettingsTests
    {
        /// <summary>
        /// Sets the private static _values field to null; the reads after this depend on the values
        /// being loaded again from where they were stored.
        /// </summary>
        private static void Restart()
        {
            // what a new process starts from: nothing read yet
            typeof(clsAppSettings).GetField("_values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        [Fact]
        public void SettingsSurviveARestart()
        {
            clsAppSettings.Editor_TabSize = 7;
            clsAppSettings.IsImmediateExecute = false;
            // The value holds a line break, an equals sign, a space and a backslash, all of which
            // must survive storing and reading back.
            clsAppSettings.dbView_SearchLog_Regex_SQL = "a=b\nc C:\\new";
            clsAppSettings.IsImmediateExecute = true;
            clsAppSettings.dbView_RecentFileInsertUpdate(System.DateTime.Now, "/tmp/one.sql");
            clsAppSettings.dbView_RecentFileInsertUpdate(System.DateTime.Now, "/tmp/two.sql");
            // one.sql is added twice, yet the expected list holds it once and ahead of two.sql, so
            // adding a file again moves it to the front rather than adding a copy.
            clsAppSettings.dbView_RecentFileInsertUpdate(System.DateTime.Now, "/tmp/one.sql");
            Restart();

            Assert.Equal(7, clsAppSettings.Editor_TabSize);
            Assert.Equal("a=b\nc C:\\new", clsAppSettings.dbView_SearchLog_Regex_SQL);
            Assert.Equal(new[] { "/tmp/one.sql", "/tmp/two.sql" }, clsAppSettings.dbView_RecentFiles.GetRange(0, 2).ToArray());
            // The tab size is set back to 4 once the assertions pass, so later tests do not start
            // from 7.
            clsAppSettings.Editor_TabSize = 4;
        }
    }
}
