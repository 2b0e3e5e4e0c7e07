using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static St32MultiUpgrade.Tests.FormHarness;

namespace St32MultiUpgrade.Tests
{
    public class FormFlashTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "form-" + Guid.NewGuid().ToString("N"));

        public FormFlashTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void StartFlashesTwoBoardsToDoneAndReportsTheBatch()
        {
            byte[] image = SimBoard.RandomImage(6000, 4);
            string hex = SimBoard.WriteHex(Path.Combine(_dir, "app.hex"), image, 0x08000000);
            using (var board0 = new SimBoard(_dir, "p0"))
            using (var board1 = new SimBoard(_dir, "p1", "--ext-erase"))
            using (var form = NewForm(_dir))
            {
                SignIn(form);
                Call(form, "ResetPortListForListen");
                Call(form, "AddListenedPort", board0.Port);
                Call(form, "AddListenedPort", board1.Port);
                Field<ComboBox>(form, "tbFile").Text = hex;

                Click(form, "BtnStart_Click");

                Assert.True(PumpUntil(() => Cell(form, 0, "colStatus") == "Done" && Cell(form, 1, "colStatus") == "Done"));
                Assert.Equal("100%", Cell(form, 0, "colProgress"));
                Assert.Equal(image, board0.Flash(0x08000000, image.Length));
                Assert.Equal(image, board1.Flash(0x08000000, image.Length));
                Assert.True(PumpUntil(() => Events(_dir).Any(e => e.StartsWith("flash_batch_result\t"))));
                string[] events = Events(_dir);
                Assert.Single(events, e => e.StartsWith("flash_start\t"));
                Assert.Equal(2, events.Count(e => e.StartsWith("flash_port_result\t") && e.Contains("\tresult=success\t")));
                Assert.Single(events, e => e.StartsWith("flash_batch_result\t") && e.Contains("\tsuccess_count=2\t"));
            }
        }
    }
}
