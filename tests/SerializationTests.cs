/*
 * Uses xunit to check that Serialization.Serialization restores objects after a trip through bytes
 * (ObjectToBytes then BytesToObject) or a file (save then inputfile). The cases cover account and
 * task settings, a main info holding an image and label lists, and drawing values such as colors,
 * sizes, points, bitmaps and icons. The byte tests pack several objects into one object array and
 * cast each element back. ErrorPaths checks which exceptions bad input raises.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Xunit;
using S = Serialization.Serialization;

namespace Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// ErrorPaths uses this type to make ObjectToBytes throw SerializationException; it has one
        /// public field and no serialization attribute.
        /// </summary>
        class NotSerializable
        {
            public string Text = "x";
        }

        [Fact]
        public void BytesRoundTripAccountAndTaskSettings()
        {
            var user = new S.RegUserData { PassInfo = "pass", NicInfo = "nic" };
            user.DataUserList.Add(new[] { "user1", "pw1" });
            var task = new S.CommentsForwardingData { cj_ThreadNum = 4 };
            task.cj_FansList.Add(new[] { "fan", "1" });

            // Both objects go into one array, so one byte buffer must restore them in order: index
            // 0 is the account and index 1 is the task.
            var back = (object[])S.BytesToObject(S.ObjectToBytes(new object[] { user, task }));

            var user2 = (S.RegUserData)back[0];
            Assert.Equal("pass", user2.PassInfo);
            Assert.Equal("nic", user2.NicInfo);
            Assert.Equal(new[] { "user1", "pw1" }, user2.DataUserList[0]);
            var task2 = (S.CommentsForwardingData)back[1];
            Assert.Equal(4, task2.cj_ThreadNum);
            // cj_PageNum and cz_UseMobile are never set above, so these asserts expect their
            // initial values, 10 and true, to survive the round trip.
            Assert.Equal(10, task2.cj_PageNum);
            Assert.True(task2.cz_UseMobile);
            Assert.Equal(new[] { "fan", "1" }, task2.cj_FansList[0]);
        }

        [Fact]
        public void SaveAndInputfileKeepMainInfo()
        {
            var pixel = Color.FromArgb(255, 10, 20, 30);
            var bmp = new Bitmap(8, 6);
            bmp.SetPixel(2, 3, pixel);
            var labels = new S.LabelsInfo();
            labels.SoftPathList.Add("/usr/bin/app");
            var main = new S.MainInfo { BackImg = bmp };
            main.MainData.Add(labels);
            // GetTempFileName creates an empty file, which save writes over; the finally block
            // deletes the file even when an assert fails.
            string path = Path.GetTempFileName();
            try
            {
                S.save(path, main);
                var back = (S.MainInfo)S.inputfile(path);
                Assert.Equal(new Size(8, 6), back.BackImg.Size);
                // Comparing ToArgb at pixel (2,3) checks that the image content survives the round
                // trip, not just its size.
                Assert.Equal(pixel.ToArgb(), back.BackImg.GetPixel(2, 3).ToArgb());
                Assert.Equal("/usr/bin/app", back.MainData[0].SoftPathList[0]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void DrawingFieldsComeBack()
        {
            var soft = new S.SoftInfo
            {
                Text = "App",
                ForeColor = Color.Red,
                BackColor = Color.Blue,
                Size_ = new Size(64, 48),
                TextP = new Point(1, 2),
                IcoP = new Point(3, 4),
                SoftIco = new Bitmap(16, 16)
            };
            soft.SubmenuList.Add(new S.Submenu { Name = "Open", Parameter = "-o" });
            var oem = new S.OemProxy { Logo = new Bitmap(5, 7), Logoico = SystemIcons.Application, PayUrl = "http://localhost/pay" };
            oem.AnyList.Add(new S.AnyClass { AnyData = 42 });

            var back = (object[])S.BytesToObject(S.ObjectToBytes(new object[] { soft, oem }));

            var soft2 = (S.SoftInfo)back[0];
            Assert.Equal("App", soft2.Text);
            Assert.Equal(Color.Red, soft2.ForeColor);
            Assert.Equal(Color.Blue, soft2.BackColor);
            Assert.Equal(new Size(64, 48), soft2.Size_);
            Assert.Equal(new Point(1, 2), soft2.TextP);
            Assert.Equal(new Point(3, 4), soft2.IcoP);
            Assert.Equal(new Size(16, 16), soft2.SoftIco.Size);
            Assert.Equal("-o", soft2.SubmenuList[0].Parameter);
            var oem2 = (S.OemProxy)back[1];
            Assert.Equal(new Size(5, 7), oem2.Logo.Size);
            // The icon is compared only by size, against the system application icon.
            Assert.Equal(SystemIcons.Application.Size, oem2.Logoico.Size);
            Assert.Equal("http://localhost/pay", oem2.PayUrl);
            Assert.Equal(42, ((S.AnyClass)oem2.AnyList[0]).AnyData);
        }

        [Fact]
        public void ErrorPaths()
        {
            // A fresh GUID file name gives a path that does not exist, so inputfile must raise
            // FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => S.inputfile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat")));
            Assert.Throws<SerializationException>(() => S.ObjectToBytes(new NotSerializable()));
            // The lambda passes if either ObjectToBytes or BytesToObject throws
            // SerializationException for the Version.
            Assert.Throws<SerializationException>(() => S.BytesToObject(S.ObjectToBytes(new Version(1, 2))));
        }
    }
}
