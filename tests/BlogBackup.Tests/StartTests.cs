/*
 * Checks the form's start-up: how the consent answer decides whether the form shows, the defaults
 * when no settings file exists, and reloading settings in the layout settingSave writes and in two
 * shorter layouts. All tests share the settings file through User.SettingFile, so each test here
 * writes or deletes it before it starts the form.
 */
using System.IO;
using System.Windows.Forms;
using App.Consent;
using Xunit;

namespace BlogBackup.Tests
{
    public class StartTests
    {
        [Fact]
        public void AgreeFillsDefaultsAndDisagreeCloses()
        {
            // Without a settings file the form must fall back to its defaults.
            File.Delete(User.SettingFile);
            using (BlogBackupForm form = User.Start())
            {
                Assert.True(form.Visible);
                Assert.Equal("UTF-8", User.Get<ComboBox>(form, "comboBoxEncode").Text);
                Assert.Equal("ブログのURLから連番で作成", User.Get<ComboBox>(form, "comboBoxBlogDate").Text);
                Assert.Equal("楽天ブログ", User.Get<ComboBox>(form, "comboBoxBlogSelect").Text);
                Assert.Equal("user", User.Get<TextBox>(form, "textBoxBlogID").Text);
                Assert.Equal("imgxxxx/", User.Get<TextBox>(form, "textBoxImgPath").Text);
                // The URL label is built from the ID in the text box.
                Assert.Equal("http://plaza.rakuten.co.jp/user/", User.Get<Label>(form, "labelBlogUrl").Text);
            }
            // Disagreeing leaves the form hidden.
            using (BlogBackupForm form = User.Start(false))
            {
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void SettingsComeBackAtTheNextStart()
        {
            using (BlogBackupForm form = User.Start())
            {
                User.Get<TextBox>(form, "textBoxBlogID").Text = "taro";
                User.Get<TextBox>(form, "textBoxImgPath").Text = "img/";
                User.Get<ComboBox>(form, "comboBoxEncode").SelectedIndex = 2;
                User.Get<ComboBox>(form, "comboBoxBlogDate").SelectedIndex = 1;
                // settingSave is private and called by reflection; the next Start must read back
                // what it wrote.
                User.Call(form, "settingSave");
            }
            using (BlogBackupForm form = User.Start())
            {
                Assert.Equal("taro", User.Get<TextBox>(form, "textBoxBlogID").Text);
                Assert.Equal("http://plaza.rakuten.co.jp/taro/", User.Get<Label>(form, "labelBlogUrl").Text);
                Assert.Equal("img/", User.Get<string>(form, "ImgPath"));
                Assert.Equal(2, User.Get<ComboBox>(form, "comboBoxEncode").SelectedIndex);
                Assert.Equal(1, User.Get<ComboBox>(form, "comboBoxBlogDate").SelectedIndex);
            }
            // A four-line file (ID, folder, image path, encoding) with no leading 0 and no date
            // setting still loads.
            File.WriteAllLines(User.SettingFile, new[] { "hanako", "/backup/", "pic/", "1" });
            using (BlogBackupForm form = User.Start())
            {
                Assert.Equal("hanako", User.Get<TextBox>(form, "textBoxBlogID").Text);
                Assert.Equal("/backup/", User.Get<string>(form, "BakFolder"));
                Assert.Equal("pic/", User.Get<TextBox>(form, "textBoxImgPath").Text);
                Assert.Equal(1, User.Get<ComboBox>(form, "comboBoxEncode").SelectedIndex);
            }
            // A five-line file with the leading 0 but no date setting also loads.
            File.WriteAllLines(User.SettingFile, new[] { "0", "jiro", "/bak/", "p/", "2" });
            using (BlogBackupForm form = User.Start())
            {
                Assert.Equal("jiro", User.Get<TextBox>(form, "textBoxBlogID").Text);
                Assert.Equal("/bak/", User.Get<TextBox>(form, "textBoxBakFolder").Text);
                Assert.Equal(2, User.Get<ComboBox>(form, "comboBoxEncode").SelectedIndex);
            }
        }
    }
}
