/*
 * Checks how Logger filters messages, and that only the first Logger stays as Logger.Instance.
 */
using UnityEngine;
using Xunit;

namespace ASTERS.Tests
{
    public class LoggerTests : World
    {
        [Fact]
        public void LogPrintsOnlyWithDebugAndPriorityWhileErrAndWarnAlwaysPrint()
        {
            Scene(() => Make("Logger", Vector3.zero).AddComponent<Logger>().priorityLevel = 1);
            var logger = Logger.Instance;

            // Sent while DEBUG is still off, so it stays silent despite its priority being above
            // the level.
            logger.Log("quiet", 3);
            logger.Err("broken");
            logger.Warn("careful");
            logger.DEBUG = true;
            // Priority 0 falls below the level of 1 and is dropped, while 1 itself prints.
            logger.Log("too low", 0);
            logger.Log("loud", 1);

            Assert.DoesNotContain("quiet", Printed);
            Assert.DoesNotContain("too low", Printed);
            Assert.Contains("Error: broken", Printed);
            Assert.Contains("Warning: careful", Printed);
            Assert.Contains("loud", Printed);
        }

        [Fact]
        public void ASecondLoggerDestroysItsOwnObject()
        {
            Scene(() => Make("Logger", Vector3.zero).AddComponent<Logger>());
            var first = Logger.Instance;
            var second = Make("Logger 2", Vector3.zero);
            // A second Logger added after the scene leaves the first as the instance, and its own
            // game object is gone by the next frame.
            second.AddComponent<Logger>();
            Host.Frame();

            Assert.Same(first, Logger.Instance);
            Assert.True(second == null);
        }
    }
}
