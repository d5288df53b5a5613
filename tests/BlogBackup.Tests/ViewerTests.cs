/*
 * Checks the backup viewer. After an EUC-JP backup, User.Other drives the viewer dialog: it
 * records the entry list, one entry's text and a pixel of its picture, then closes the dialog, and
 * the assertions run only after the form is disposed. A second test opens the viewer when no
 * blog.txt exists.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Consent;
using Xunit;

namespace BlogBackup.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void ViewerListsEntriesAndShowsTextAndImage()
        {
            string[] items = null;
            string text = null;
            Color picture = Color.Empty;
            using (BlogBackupForm form = User.Backup("sample", BackupTests.Folder("view"), BackupTests.January, BackupTests.February, 1))
            {
                User.Other = dialog =>
                {
                    ListBox list = User.Get<ListBox>(dialog, "listBoxEntry");
                    items = list.Items.Cast<string>().ToArray();
                    // Index 2 is the oldest entry, which has two images.
                    list.SelectedIndex = 2;
                    text = User.Get<TextBox>(dialog, "textBoxEntry").Text;
                    picture = ((Bitmap)User.Get<PictureBox>(dialog, "pictureBoxImg").Image).GetPixel(0, 0);
                    dialog.Close();
                };
                User.Get<Button>(form, "buttonViewCheck").PerformClick();
            }
            // Entries are listed newest first, as date and title.
            Assert.Equal(new[] { "02/03/2015 20:01:00 節分", "01/20/2015 20:00:00 冬の散歩", "01/10/2015 20:00:00 はじめての日記" }, items);
            // The viewer decodes the EUC-JP file and shows it with CRLF line ends.
            Assert.Contains("CATEGORY: 日記\r\n-----\r\nBODY:\r\nブログを始めました。\r\n", text);
            Assert.Contains("AUTHOR: はなこ\r\nDATE: 01/12/2015 08:00:00\r\n写真がきれいですね。", text);
            // A pixel that matches photo.png and not photo(2).png shows that the entry's first
            // image is displayed.
            Assert.Equal(((Bitmap)Image.FromFile(BackupTests.Folder("view/photo.png"))).GetPixel(0, 0), picture);
            Assert.NotEqual(((Bitmap)Image.FromFile(BackupTests.Folder("view/photo(2).png"))).GetPixel(0, 0), picture);
        }

        [Fact]
        public void ViewerSaysSoWhenThereIsNoBackup()
        {
            System.IO.Directory.CreateDirectory(BackupTests.Folder("empty"));
            User.Saved("sample", BackupTests.Folder("empty") + "/");
            using (BlogBackupForm form = User.Start())
            {
                User.Get<Button>(form, "buttonViewCheck").PerformClick();
                Assert.Equal(new[] { "バックアップデータ(blog.txt)がありません。先にバックアップしてください。" }, User.Messages);
            }
        }
    }
}
