/*
 * Drives whole backups through User against the local blog server and its sample data, then checks
 * blog.txt, the saved images, the log and any message boxes. Each test writes to its own folder
 * under User.Home, which User's static constructor wipes when the test run begins, so tests don't
 * read each other's output. User.Backup saves the settings, opens the form, sets the date range
 * and clicks start, and the assertions that follow treat the run as over once it returns. The last
 * test calls the private timestamp converter directly by reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using App.Consent;
using Xunit;

namespace BlogBackup.Tests
{
    public class BackupTests
    {
        /// <summary>
        /// The default range for most tests; it covers the three entries the first test counts.
        /// </summary>
        internal static readonly DateTime January = new DateTime(2015, 1, 1), February = new DateTime(2015, 2, 28);

        /// <summary>
        /// Output folders sit under Home, so each test run starts without them.
        /// </summary>
        internal static string Folder(string name)
        {
            return Path.Combine(User.Home, name);
        }

        static string Log(BlogBackupForm form)
        {
            // The progress log, read from the form's private text box field.
            return User.Get<TextBox>(form, "textBoxLog").Text;
        }

        [Fact]
        public void BackupWritesEntriesCommentsAndImages()
        {
            using (BlogBackupForm form = User.Backup("sample", Folder("full"), January, February))
            {
                Assert.EndsWith("変換が終了しました", Log(form));
                Assert.Empty(User.Messages);
            }
            string blog = File.ReadAllText(Path.Combine(Folder("full"), "blog.txt"), Encoding.UTF8);
            // Each entry ends with the \n--------\n separator, so the split yields one more piece
            // than there are entries: four pieces mean three entries.
            Assert.Equal(3, blog.Split(new[] { "\n--------\n" }, StringSplitOptions.None).Length - 1);
            // Image src becomes the image path setting plus the saved file name, and DATE is
            // normalised to MM/dd/yyyy HH:mm:ss.
            Assert.Contains("AUTHOR: sample\nDATE: 02/03/2015 20:01:00\nTITLE: 節分\nCATEGORY: 日記\n-----\nBODY:\n豆まきをしました。\n<img src=\"imgxxxx/photo.png\" alt=\"写真\" />\n-----\nEXTENDED BODY:", blog);
            Assert.Contains("TITLE: はじめての日記\nCATEGORY: 日記\n-----\nBODY:\nブログを始めました。\n<img src=\"imgxxxx/photo.png\" alt=\"写真1\" />\n<img src=\"imgxxxx/photo(2).png\" alt=\"写真2\" />\n", blog);
            // A comment whose source has a blog URL gets a URL line; the next one, whose URL line
            // is empty, gets none.
            Assert.Contains("COMMENT:\nAUTHOR: たろう\nURL: http://plaza.rakuten.co.jp/taro/\nDATE: 01/11/2015 21:15:00\nはじめまして。\nこれからも楽しみにしています。\n", blog);
            Assert.Contains("COMMENT:\nAUTHOR: はなこ\nDATE: 01/12/2015 08:00:00\n写真がきれいですね。\n", blog);
            // Two images with the same name photo.png are served from different folders; the
            // second is saved as photo(2).png instead of overwriting the first, and both must
            // match the served bytes.
            Assert.Equal(File.ReadAllBytes(Path.Combine(User.Data, "img/a/photo.png")), File.ReadAllBytes(Path.Combine(Folder("full"), "photo.png")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(User.Data, "img/b/photo.png")), File.ReadAllBytes(Path.Combine(Folder("full"), "photo(2).png")));
        }

        [Fact]
        public void DateRangeLastUpdatedDatesAndFullImagePath()
        {
            // Runs before the start click: it sets a full URL as the image path and checks on
            // every log change that this URL never shows in the log.
            Action<BlogBackupForm> fullPath = form =>
            {
                User.Get<TextBox>(form, "textBoxImgPath").Text = "http://example.com/img/";
                TextBox log = User.Get<TextBox>(form, "textBoxLog");
                log.TextChanged += (sender, e) => Assert.DoesNotContain("http://example.com/", log.Text);
            };
            // Date setting 1 takes DATE from each entry's last-updated text instead of the entry
            // number, so the times differ from the first test; the later start day leaves out the
            // earliest entry.
            using (User.Backup("sample", Folder("range"), new DateTime(2015, 1, 15), February, 0, 1, fullPath))
            {
            }
            string blog = File.ReadAllText(Path.Combine(Folder("range"), "blog.txt"));
            // With a full URL as the image path, src keeps that URL whole in front of the file
            // name.
            Assert.Contains("<img src=\"http://example.com/img/photo.png\" alt=\"写真\" />", blog);
            Assert.Contains("DATE: 02/03/2015 21:10:00\nTITLE: 節分\n", blog);
            Assert.Contains("DATE: 01/20/2015 18:05:00\nTITLE: 冬の散歩\n", blog);
            Assert.DoesNotContain("はじめての日記", blog);
        }

        [Fact]
        public void EucJpAndShiftJisDecodeToTheSameText()
        {
            // Encoding settings 1 and 2 write EUC-JP (code page 51932) and Shift_JIS (code page
            // 932); decoded back, each file must equal the UTF-8 output.
            using (User.Backup("sample", Folder("utf8"), January, February))
            using (User.Backup("sample", Folder("euc"), January, February, 1))
            using (User.Backup("sample", Folder("sjis"), January, February, 2))
            {
            }
            string utf8 = File.ReadAllText(Path.Combine(Folder("utf8"), "blog.txt"), Encoding.UTF8);
            Assert.Equal(utf8, File.ReadAllText(Path.Combine(Folder("euc"), "blog.txt"), Encoding.GetEncoding(51932)));
            // Only the Shift_JIS file has CRLF line ends, so they are folded to LF before the
            // comparison.
            Assert.Equal(utf8, File.ReadAllText(Path.Combine(Folder("sjis"), "blog.txt"), Encoding.GetEncoding(932)).Replace("\r\n", "\n"));
        }

        [Fact]
        public void FailuresAreReportedAndWhatWasGatheredIsKept()
        {
            // Entries for the broken user go into the served data, one per case: a missing image,
            // an empty category line, and comments with other date formats.
            Directory.CreateDirectory(Path.Combine(User.Data, "broken"));
            File.WriteAllText(Path.Combine(User.Data, "broken/201503010000.txt"), "画像なし\n日記\n2015.03.01 10:00:00\n<img src=\"http://image.space.rakuten.co.jp/img/none.png\" alt=\"\" />\n");
            File.WriteAllText(Path.Combine(User.Data, "broken/201503020000.txt"), "カテゴリなし\n\n2015.03.02 10:00:00\n本文\n");
            File.WriteAllText(Path.Combine(User.Data, "broken/201503030000.txt"), "コメント\n日記\n2015.03.03 10:00:00\n本文\n---\nJohn\n\n2015/03/03 11:00:00 AM\nThank You\n---\nMary\n\n2015-03-03 12:00\nBye\n");
            // Listed in February's page, but the server has no page for it.
            File.WriteAllText(Path.Combine(User.Data, "broken/2015022800xx.txt"), "読めない日記\n");
            // The range spans two months, so both monthly lists are read; the xx file shows up in
            // the earlier list, but the diary path needs twelve digits, so the server answers 404
            // for it.
            using (BlogBackupForm form = User.Backup("broken", Folder("broken"), new DateTime(2015, 2, 28), new DateTime(2015, 3, 31)))
            {
                Assert.Contains("201503030000/ --> [CE9]OK", Log(form));
                Assert.Contains("2015022800xx/ --> ", Log(form));
                Assert.Contains("バックアップを中断します。", Log(form));
                // After the abort the start button can be used again.
                Assert.True(User.Get<Button>(form, "ButtonStart").Enabled);
                // The entry with an empty category is logged as Error-5 and left out of blog.txt.
                Assert.Contains("201503020000/ --> Error-5", Log(form));
                Assert.Contains("画像(http://image.space.rakuten.co.jp/img/none.png)の取得に失敗しました。", Log(form));
                // A failed image is reported on its own line and again in a count at the end.
                Assert.Contains("画像取得で1個のファイルの取得に失敗しました。", Log(form));
                // The log text turns red once there are failures.
                Assert.Equal(Color.Red, User.Get<TextBox>(form, "textBoxLog").ForeColor);
            }
            string blog = File.ReadAllText(Path.Combine(Folder("broken"), "blog.txt"));
            Assert.Contains("TITLE: 画像なし", blog);
            // The 12-hour comment time 11:00:00 AM becomes 11:00:00 in 24-hour form.
            Assert.Contains("AUTHOR: John\nDATE: 03/03/2015 11:00:00\nThank You\n\n-----\nEXTENDED BODY:", blog);
            Assert.DoesNotContain("カテゴリなし", blog);
        }

        [Fact]
        public void InputChecksStopWithTheirMessage()
        {
            // The end day comes before the start day, so there is one message box and no run.
            using (BlogBackupForm form = User.Backup("sample", Folder("checks"), February, January))
            {
                Assert.Equal(new[] { "保存終了日が保存開始日より前になっています。" }, User.Messages);
                User.Messages.Clear();
                // With the ID cleared, the start click stops at the ID check.
                User.Get<TextBox>(form, "textBoxBlogID").Text = "";
                User.Get<Button>(form, "ButtonStart").PerformClick();
                Assert.Equal(new[] { "ユーザーIDが設定されていません" }, User.Messages);
            }
            // The server has no folder for this user, so its pages are 404 and the run aborts with
            // start enabled again.
            using (BlogBackupForm form = User.Backup("nobody", Folder("checks"), January, February))
            {
                Assert.Equal(new[] { "指定されたブログページが存在しません。" }, User.Messages);
                Assert.EndsWith("バックアップを中断します。\n", Log(form).Replace("\r", ""));
                Assert.True(User.Get<Button>(form, "ButtonStart").Enabled);
            }
            // The saved folder points at a directory that is never created.
            User.Saved("sample", Folder("gone") + "/");
            using (BlogBackupForm form = User.Start())
            {
                User.Get<Button>(form, "ButtonStart").PerformClick();
                Assert.Equal(new[] { "保存先が見つかりません。再設定してください。" }, User.Messages);
            }
            // None of the stopped runs wrote any output.
            Assert.False(File.Exists(Path.Combine(Folder("checks"), "blog.txt")));
        }

        [Fact]
        public void CancelStopsAfterTheCurrentEntry()
        {
            // Clicks cancel the first time an entry's result arrow appears in the log.
            Action<BlogBackupForm> cancel = form =>
            {
                TextBox log = User.Get<TextBox>(form, "textBoxLog");
                log.TextChanged += (sender, e) =>
                {
                    if (log.Text.Contains(" --> "))
                    {
                        User.Get<Button>(form, "buttonCANCEL").PerformClick();
                    }
                };
            };
            // Even when cancelled, the run ends with the finish line and writes only the entry it
            // was on.
            using (BlogBackupForm form = User.Backup("sample", Folder("cancel"), January, February, 0, 0, cancel))
            {
                Assert.EndsWith("変換が終了しました", Log(form));
            }
            string blog = File.ReadAllText(Path.Combine(Folder("cancel"), "blog.txt"));
            Assert.Contains("TITLE: 節分", blog);
            Assert.Equal(1, blog.Split(new[] { "\n--------\n" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void FolderButtonSetsTheChosenFolder()
        {
            Directory.CreateDirectory(Folder("chosen"));
            User.Saved("sample", Folder("chosen"));
            using (BlogBackupForm form = User.Start())
            {
                // Answers the folder chooser by clicking its OK button, accepting its current
                // choice, which is expected to be the saved folder.
                User.Other = dialog =>
                {
                    foreach (Control control in dialog.Controls)
                    {
                        if (control.Text == "OK")
                        {
                            ((Button)control).PerformClick();
                        }
                    }
                };
                User.Get<Button>(form, "buttonFolderChg").PerformClick();
                // The chosen folder gains a trailing slash, both in the text box and in the
                // BakFolder field.
                Assert.Equal(Folder("chosen") + "/", User.Get<TextBox>(form, "textBoxBakFolder").Text);
                Assert.Equal(Folder("chosen") + "/", User.Get<string>(form, "BakFolder"));
            }
        }

        [Fact]
        public void TimestampFormats()
        {
            using (BlogBackupForm form = new BlogBackupForm())
            {
                // timestampchg turns each date style into MM/dd/yyyy HH:mm:ss and converts 12-hour
                // times, so 09:15:00 PM becomes 21:15:00.
                Assert.Equal("01/12/2015 08:00:00", User.Call(form, "timestampchg", "2015年01月12日　08時00分00秒"));
                Assert.Equal("01/11/2015 21:15:00", User.Call(form, "timestampchg", "2015/01/11 09:15:00 PM"));
                Assert.Equal("01/13/2015 10:20:30", User.Call(form, "timestampchg", "2015.01.13 10:20:30"));
                Assert.Equal("01/05/2015 21:00:00", User.Call(form, "timestampchg", "Jan 5, 2015 09:00:00 PM"));
                Assert.Equal("01/05/2015 09:00:00", User.Call(form, "timestampchg", "January 5, 2015 09:00:00 AM"));
            }
        }
    }
}
