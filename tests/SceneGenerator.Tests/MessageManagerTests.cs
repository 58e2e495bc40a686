/*
 * Checks through standard output that MessageManager.Instance passes messages on to the message
 * wrapper. Each expected line reads severity, module name, main.sub module numbers, code, message
 * type and dialog format, then any parameters after a colon. A message sent while a group is open
 * is indented two spaces under the group's line.
 */
using torneTec.Messages;
using torneTec.SceneGenerator.Messages;
using Xunit;

namespace SceneGenerator.Tests
{
    public class MessageManagerTests
    {
        [Fact]
        public void MessagesAndGroupsReachTheMessageOutput()
        {
            string output = TestHost.Output(() =>
            {
                MessageManager.Instance.Submit(new IDS_SCENEGENERATOR_INFORMATION("info"));
                MessageManager.Instance.OpenMessageGroup(new IDS_SCENECREATION_STARTED());
                MessageManager.Instance.Submit(new IDS_FILE_NOT_FOUND());
                MessageManager.Instance.CloseLastMessageGroup();
                // This second close has no group open, and the expected output shows that the next
                // message still lands at the outer level.
                MessageManager.Instance.CloseLastMessageGroup();
                MessageManager.Instance.Submit(new IDS_SCENEGENERATOR_ERROR("error"));
            });

            Assert.Equal(new[]
            {
                "Informational SceneGenerator 31.1 #2 IDS_SCENEGENERATOR_INFORMATION Log: info",
                "Informational SceneGenerator 31.1 #6 IDS_SCENECREATION_STARTED Log",
                "  Informational SceneGenerator 31.1 #4 IDS_FILE_NOT_FOUND Log",
                "Error SceneGenerator 31.1 #3 IDS_SCENEGENERATOR_ERROR Log: error",
            }, output.TrimEnd().Split('\n'));
        }

        [Fact]
        public void DisposeClosesTheOpenGroups()
        {
            string output = TestHost.Output(() =>
            {
                MessageManager.Instance.OpenMessageGroup(new IDS_SCENECREATION_STARTED());
                // Dispose must close the open group and leave the manager usable: the message sent
                // after it has to start its own line with no indent, and it carries the MessageBox
                // format.
                MessageManager.Instance.Dispose();
                MessageManager.Instance.Submit(new IDS_FILE_NOT_FOUND_ERROR());
            });

            Assert.EndsWith("\nError SceneGenerator 31.1 #5 IDS_FILE_NOT_FOUND_ERROR MessageBox", output.TrimEnd());
        }
    }
}
