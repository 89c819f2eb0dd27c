/*
 * checks SLFiles.WriteToFile, which appends lines to a file and returns false when the folder is
 * missing, and SLFailSafe.HandleFault, which appends an exception to ErrorLog.txt in the log
 * folder
 */
using System;
using System.IO;
using Xunit;

//the tests share ErrorLog.txt: run them one at a time, so that no two append to it at once
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ALMEVIO.Core.Tests
{
    public class SLFilesTests
    {
        //the LogFileDirectory of App.config, made by the build
        public const string LogDirectory = "TestLogs/";

        [Fact]
        public void WriteToFileAppendsInTheLogFolderAndRefusesAMissingOne()
        {
            // a new name on each run, so the file holds only these two lines
            string FileName = Guid.NewGuid() + ".log";
            string Missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            Assert.True(SLFiles.WriteToFile(FileName, "first"));
            Assert.True(SLFiles.WriteToFile(FileName, "second"));
            // returns true even though "Test" is the start of the log folder's name
            Assert.True(SLFiles.WriteToFile("Test", "a name that is part of the folder's name"));
            Assert.False(SLFiles.WriteToFile(Path.Combine(Missing, "missing.log"), "line"));

            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(LogDirectory + FileName));
            Assert.False(Directory.Exists(Missing));
        }

        [Fact]
        public void WriteToFileCreatesTheFolderOnlyWhenAsked()
        {
            string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string FileName = Path.Combine(Folder, "created.log");

            // with false the missing folder is not made and nothing is written
            Assert.False(SLFiles.WriteToFile(Folder, FileName, "line", false));
            Assert.False(Directory.Exists(Folder));
            Assert.True(SLFiles.WriteToFile(Folder, "created.log", "line", true));

            Assert.Equal(new[] { "line" }, File.ReadAllLines(FileName));
            Directory.Delete(Folder, true);
        }

        [Fact]
        public void HandleFaultAppendsTheExceptionToTheErrorLog()
        {
            // a unique message, so the text found below is this call's and not an earlier entry
            IOException Fault = new IOException(Guid.NewGuid().ToString());

            Assert.True(SLFailSafe.HandleFault(Fault));

            Assert.Contains(Fault.ToString(), File.ReadAllText(LogDirectory + "ErrorLog.txt"));
        }
    }
}
