/*
 * Backs up a hosted blog into a single text file. The start click saves the settings, validates
 * the inputs and checks that the blog's back-number page exists. It then walks months from the end
 * date's month back to the start date's month, reads each month index page and follows every daily
 * entry link on it. From each entry it cuts out the title, category, body, timestamp and comments
 * at fixed marker strings and appends a record to the shared StringBuilder. Images named in bodies
 * are downloaded into the backup folder and their src values are rewritten, with the fns/ufns
 * lists mapping remote URLs to local names for the whole run. All work runs on the UI thread, and
 * Application.DoEvents lets the cancel button set fStop, which the loops check between fetches.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace App.Consent
{
    public class BlogBackupForm : Form
    {
        /// <summary>
        /// Created fresh at each start click and disposed when the run ends, so the fetch methods
        /// only work between those two points.
        /// </summary>
        private WebClient webClient;
        /// <summary>
        /// BakFolder is joined to file names by plain concatenation, so it must end with a
        /// directory separator. ImgPath gets a trailing "/" on each start click.
        /// </summary>
        private string BlogID, BakFolder, ImgPath;
        /// <summary>
        /// Days held as yyyymmdd numbers (Y*10000 + M*100 + D) and compared against digits cut out
        /// of entry URLs. A value of zero would switch a bound off, but the start click always sets
        /// both bounds.
        /// </summary>
        private long BlogStartDay, BlogEndDay;
        /// <summary>
        /// Holds the whole export for one run and is written to disk only once, after all fetching
        /// has stopped.
        /// </summary>
        private StringBuilder sb;
        /// <summary>
        /// Set by the cancel click and read by the month loops between fetches, so a fetch already
        /// under way always finishes first.
        /// </summary>
        private bool fStop;
        /// <summary>
        /// fns and ufns are parallel lists: fns[i] is a remote image URL and ufns[i] is the local
        /// file name it was saved under. Both must always be added to and cleared together.
        /// </summary>
        List<string> fns = new List<string>();
        List<string> ufns = new List<string>();
        /// <summary>
        /// ErrCnt counts images whose three download attempts all failed and is reset when the
        /// month walk starts. ReadCnt goes up once per successful fetch.
        /// </summary>
        private int ErrCnt,ReadCnt;
        private string[] MarkStr = {"［│］","［／］","［─］","［＼］","［・］" };

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button ButtonStart;
        private System.Windows.Forms.TextBox textBoxLog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.TextBox textBoxImgPath;
        private System.Windows.Forms.Button buttonFolderChg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxBakFolder;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxEncode;
        private System.Windows.Forms.TextBox textBoxBlogID;
        private System.Windows.Forms.DateTimePicker dateTimePickerSDay;
        private System.Windows.Forms.DateTimePicker dateTimePickerEDay;
        private System.Windows.Forms.Label labelBlogUrl;
        private System.Windows.Forms.Button buttonViewCheck;
        private System.Windows.Forms.Label labelMark;
        private System.Windows.Forms.Button buttonCANCEL;
        private System.Windows.Forms.ComboBox comboBoxBlogDate;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxBlogSelect;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;

        public BlogBackupForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cuts out the first span running from s1 through the next s2, inclusive. Example:
        /// "ab[x]cd" with s1 "[" and s2 "]" gives iPos 2 and iPos2 4, so the result is "ab" + "cd".
        /// The string comes back unchanged when s1 is absent, when s1 sits at index 0 (the check is
        /// &lt;= 0), or when no s2 follows it.
        /// </summary>
        private string delStr(string str, string s1, string s2)
        {
            int iPos = str.IndexOf(s1);
            if( iPos <= 0)
            {
                return str;
            }
            int iPos2 = str.IndexOf(s2, iPos + s1.Length);
            if (iPos2 > 0)
            {
                return str.Substring(0, iPos) + str.Substring(iPos2 + s2.Length);
            }
            return str;

        }
        /// <summary>
        /// Picks the layout from the line count. Four lines are id, folder, image path and encoding
        /// index. Five lines add a leading blog-service index. Six lines add a trailing date-mode
        /// index, which is the layout settingSave writes. Any other count keeps the defaults set in
        /// FormMain_Load.
        /// </summary>
        private void settingLoad()
        {
            string localPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            // settingSave builds the same folder path, so the two must be changed together.
            localPath = localPath + "\\" + Application.CompanyName.Replace(" ", "") + "\\" + Application.ProductName;
            if (System.IO.Directory.Exists(localPath) == false)
            {
                System.IO.Directory.CreateDirectory(localPath);
            }
            string FileName = localPath + "\\Setting.INI";
            if (System.IO.File.Exists(FileName) == true)
            {
                // Read with Encoding.Default to match the encoding settingSave writes with.
                string[] readIni = System.IO.File.ReadAllLines(FileName, Encoding.Default);
                if (readIni.Length == 4)
                {
                    textBoxBlogID.Text = readIni[0];
                    textBoxBakFolder.Text = readIni[1];
                    // The saved folder is taken as it stands; only the folder dialog adds a
                    // missing trailing separator.
                    BakFolder = readIni[1];
                    textBoxImgPath.Text = readIni[2];
                    ImgPath = textBoxImgPath.Text;
                    try
                    {
                        // A non-numeric line or an index outside the list throws. The empty catch
                        // then keeps the earlier selection.
                        comboBoxEncode.SelectedIndex = int.Parse(readIni[3]);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (readIni.Length == 5)
                {
                    try
                    {
                        comboBoxBlogSelect.SelectedIndex = int.Parse(readIni[0]);

                    }
                    catch (Exception)
                    {
                    }
                    textBoxBlogID.Text = readIni[1];
                    textBoxBakFolder.Text = readIni[2];
                    BakFolder = readIni[2];
                    textBoxImgPath.Text = readIni[3];
                    ImgPath = textBoxImgPath.Text;
                    try
                    {
                        comboBoxEncode.SelectedIndex = int.Parse(readIni[4]);
                    }
                    catch (Exception)
                    {
                    }

                }
                if (readIni.Length == 6)
                {
                    try
                    {
                        comboBoxBlogSelect.SelectedIndex = int.Parse(readIni[0]);

                    }
                    catch (Exception)
                    {
                    }
                    textBoxBlogID.Text = readIni[1];
                    textBoxBakFolder.Text = readIni[2];
                    BakFolder = readIni[2];
                    textBoxImgPath.Text = readIni[3];
                    ImgPath = textBoxImgPath.Text;
                    try
                    {
                        comboBoxEncode.SelectedIndex = int.Parse(readIni[4]);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                        comboBoxBlogDate.SelectedIndex = int.Parse(readIni[5]);
                    }
                    catch (Exception)
                    {
                    }

                }
            }
        }
        /// <summary>
        /// Writes six lines in the order the six-line branch of settingLoad reads them. It runs at
        /// the start of every start click, before validation, so rejected inputs are saved too.
        /// </summary>
        private void settingSave()
        {
            string localPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            localPath = localPath + "\\" + Application.CompanyName.Replace(" ", "") + "\\" + Application.ProductName;
            if (System.IO.Directory.Exists(localPath) == false)
            {
                System.IO.Directory.CreateDirectory(localPath);
            }
            string FileName = localPath + "\\Setting.INI";
            string[] writeIni = new string[6];
            writeIni[0] = comboBoxBlogSelect.SelectedIndex.ToString();
            writeIni[1] = textBoxBlogID.Text;
            writeIni[2] = textBoxBakFolder.Text;
            writeIni[3] = textBoxImgPath.Text;
            writeIni[4] = comboBoxEncode.SelectedIndex.ToString();
            writeIni[5] = comboBoxBlogDate.SelectedIndex.ToString();
            System.IO.File.WriteAllLines(FileName, writeIni, Encoding.Default);
        }

        private void ImgFileListClear()
        {
            ufns.Clear();
            fns.Clear();
        }
        private void ImgFileListAdd(string fn,string ufn)
        {
            fns.Add(fn);
            ufns.Add(ufn);
        }
        private int ImgFileIndex(string fn)
        {
            // A linear search over a copy of the list; it returns -1 when the URL has not been
            // downloaded in this run.
            return Array.IndexOf(fns.ToArray(), fn);
        }
        private int UImgFileIndex(string ufn)
        {
            return Array.IndexOf(ufns.ToArray(), ufn);
        }
        /// <summary>
        /// Returns the local file name for an image URL and downloads each URL at most once per
        /// run. A URL seen before returns its recorded name. Otherwise the name is the text after
        /// the last "/", then after the last "=" when "=" sits past position 0, then after the last
        /// "\". A name already used by another URL gets a number before the extension: "a.jpg"
        /// becomes "a(2).jpg", then "a(3).jpg", and so on.
        /// </summary>
        private string getImg(string fn)
        {
            int i;
            string ufn;
            string sfn;

            i = ImgFileIndex(fn);
            if(i >= 0)
            {
                return ufns[i];
            }
            ufn = fn.Substring(fn.LastIndexOf("/") + 1);
            if (ufn.IndexOf("=") > 0)
            {
                ufn = ufn.Substring(ufn.LastIndexOf("=") + 1);
            }
            ufn = ufn.Substring(ufn.LastIndexOf("\\") + 1);
            i = UImgFileIndex(ufn);
            if (i >= 0)
            {
                // The loop tries counters from 2 upward until it finds a name absent from ufns.
                string bufn = ufn;
                int bi = 2;
                while (true)
                {
                    bufn = ufn.Substring(0, ufn.LastIndexOf(".")) + "(" + bi.ToString() + ")" + ufn.Substring(ufn.LastIndexOf("."));
                    if (UImgFileIndex(bufn) < 0)
                    {
                        ufn = bufn;
                        break;
                    }
                    bi++;
                }
            }
            sfn = BakFolder + ufn;
            // Up to three attempts, with i equal to 0, 1 and 2. pStatus shows the retry count for
            // i above 0. A success breaks out of the loop, and a WebException moves on to the next
            // attempt. Other exception types leave the method.
            for (i = 0; i < 3; i++)
            {
                try
                {
                    pStatus(i,fn);
                    webClient.DownloadFile(fn, sfn);
                    counter();
                    // The name is recorded only after a successful download. A URL that failed
                    // every attempt is therefore tried again if it appears later, yet its name is
                    // still returned to the caller.
                    ImgFileListAdd(fn, sfn.Substring(sfn.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                }
                catch (WebException)
                {
                    if (i == 2)
                    {
                        // getDailyHtml leaves "URL --> " open on the last log line, so a line
                        // break is added first to give the failure message a line of its own.
                        if(textBoxLog.Lines[textBoxLog.Lines.Length-1].Length > 0)
                        {
                            textBoxLog.AppendText("\r\n");
                        }
                        textBoxLog.AppendText("画像(" + fn + ")の取得に失敗しました。" + "\r\n");
                        ErrCnt++;
                    }
                    continue;
                }
                break;
            }
            return ufn;
        }
        
        private string imgReplace(string str)
        {
            int pos;
            string imgExt;

            pos = 0;
            if (ImgPath.Length==0)
            {
                return str;
            }
            while (true)
            {
                // Each outer pass starts its search at pos, which lies inside the last value
                // handled, so the next match is the following img tag.
                int i = pos;
                string fn="";

                while (true)
                {
                    // Tag and attribute names match in any case because the search runs on a
                    // lowercased copy while positions are used on the original string.
                    pos = str.ToLower().IndexOf("<img ", i);
                    if (pos < 0)
                    {
                        return str;
                    }
                    pos = str.ToLower().IndexOf(" src=", pos);
                    if (pos < 0)
                    {
                        return str;
                    } 
                    pos = pos + 5;

                    if( str.Substring(pos,1) == "\"" || str.Substring(pos, 1) == "'")
                    {
                        pos++;
                    }
                    // A value ends at the first space after its start. When no space remains, the
                    // scan stops and returns what has been rewritten so far.
                    i = str.IndexOf(" ", pos);
                    if(i< 0)
                    {
                        return str;
                    }
                    if (str.Substring(i-1, 1) == "\"" || str.Substring(i - 1, 1) == "'")
                    {
                        i--;
                    }

                    fn = str.Substring(pos,i-pos);
                    if( (fn.IndexOf("http://") != 0) && (fn.IndexOf("https://") != 0))
                    {
                        // Relative sources are skipped, and the inner scan continues from the end
                        // of that value.
                        continue;
                    }
                    // A URL ending in "/" names no file, so it is skipped.
                    if (fn.Substring(fn.Length-1) == "/")
                    {
                        continue;
                    }
                    imgExt = fn.Substring(fn.LastIndexOf(".")).ToLower();
                    if (imgExt==".jpeg" || imgExt==".jpg" || imgExt==".gif"||imgExt==".png")
                    {
                        break;
                    }
                }
                string ufn = getImg(fn);
                // getImg returns a name even when every download failed, so the src is rewritten
                // in that case too.
                if (ufn.Length > 0)
                {
                    str = str.Substring(0, pos) + ImgPath + ufn + str.Substring(i);
                }
            }
        }

        /// <summary>
        /// Turns a comment timestamp into "MM/dd/yyyy HH:mm:ss", choosing the input pattern from
        /// the text. Full-width spaces are normalized first. Text containing 年 uses the kanji
        /// 24-hour form, text with "/" uses yyyy/MM/dd with a 12-hour clock and AM/PM, and text
        /// with "." uses yyyy.MM.dd in 24-hour form. When the fourth character is a space, an
        /// abbreviated English month name is used, and otherwise the full month name.
        /// </summary>
        private string timestampchg(string tim)
        {
            DateTime dt;

 			tim = tim.Replace("　", " ");
            if (tim.IndexOf("年")>0)
            {
                dt = DateTime.ParseExact(tim, "yyyy'年'MM'月'dd'日' HH'時'mm'分'ss'秒'", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            else if(tim.IndexOf("/")>0)
            {
                // hh together with tt means a 12-hour clock, so for example 01:02:03 PM comes out
                // as 13:02:03.
                dt = DateTime.ParseExact(tim, "yyyy'/'MM'/'dd hh':'mm':'ss tt", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            else if (tim.IndexOf(".") > 0)
            {
                dt = DateTime.ParseExact(tim, "yyyy'.'MM'.'dd HH':'mm':'ss", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            else if (tim.Substring(3,1) == " " )
            {
                // Text that matches no pattern throws FormatException, and text shorter than four
                // characters makes Substring throw. The comment loop catches both and logs CE9.
                dt = DateTime.ParseExact(tim, "MMM d, yyyy hh':'mm':'ss tt", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            else
            {
                dt = DateTime.ParseExact(tim, "MMMM d, yyyy hh':'mm':'ss tt", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None);
            }
            // With no format provider given, "/" and ":" become the current culture's date and
            // time separators.
            return dt.ToString("MM/dd/yyyy HH:mm:ss");
        }

 
        //ステータスバー表示
        private void pStatus(int cnt, string sts)
        {
            // cnt is the attempt number. At 0 the status reads as a plain fetch, and above 0 it
            // shows the retry count.
            labelMark.Text = "［取得中］";
            if (cnt == 0)
            {
                toolStripStatusLabel1.Text = "取得中 " + sts;
            }
            else
            {
                toolStripStatusLabel1.Text = "再読込中(" + cnt.ToString() + ") " + sts;
            }
            // Repaints the form and handles pending clicks, which is the only way the cancel
            // button can act during a run.
            Application.DoEvents();
        }

        private void counter()
        {
            // Called only after a fetch succeeds, so ReadCnt counts completed reads.
            ReadCnt++;
            labelMark.Text = "［処理中］";
            Application.DoEvents();
        }

        /// <summary>
        /// Turns one daily entry page into a record in sb. The URL must end in eight date digits,
        /// four more characters and "/", since the 8 characters starting 13 from the end are read
        /// as yyyymmdd. Entries outside BlogStartDay..BlogEndDay are skipped silently. The scan
        /// then looks for a series of markers in order. When any marker is missing, an Error-N
        /// message is logged and the method returns before anything is appended, so that entry
        /// leaves no partial record.
        /// </summary>
        private void getDailyHtml(string URL)
        {
            int iPos;
            long l;

            l = long.Parse(URL.Substring(URL.Length-13,8));
            if(BlogStartDay >0 && (l< BlogStartDay))
            {
                return;
            }
            if (BlogEndDay > 0 && (l >  BlogEndDay))
            {
                return;
            }
            textBoxLog.AppendText(URL + " --> ");

            pStatus(0, URL);
            // A failed fetch throws WebException up through getMonthHtml and getMonthBlog to the
            // start click, which ends the run but still writes what sb already holds.
            Stream st = webClient.OpenRead(URL);
            counter();
           
            // The page is always decoded as UTF-8, whatever encoding is later chosen for output.
            StreamReader sr = new StreamReader(st, System.Text.Encoding.UTF8);
            string htmlstr = sr.ReadToEnd();
            st.Close();

            iPos = htmlstr.IndexOf("<!-- rakuten_ad_target_begin -->");
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-1\r\n");
                return;
            }
            iPos = htmlstr.IndexOf("<h2 style=\"display:inline;\">", iPos);
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-2\r\n");
                return;
            }
            iPos = htmlstr.IndexOf("\n", iPos);
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-3\r\n");
                return;
            }
            iPos++;
            int iPosEnd = htmlstr.IndexOf("\n", iPos);
            if (iPosEnd < 0)
            {
                textBoxLog.AppendText("Error-4\r\n");
                return;
            }
            // The title is the single line after the h2 tag, trimmed and stripped of any tags.
            string sTitle = htmlstr.Substring(iPos, iPosEnd - iPos);
            sTitle = sTitle.Trim();
            sTitle = System.Text.RegularExpressions.Regex.Replace(sTitle, "<[^>]*>", "");

            iPos = htmlstr.IndexOf(" カテゴリ：<", iPosEnd);
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-5\r\n");
                return;
            }
            iPos = htmlstr.IndexOf(">", iPos);
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-6\r\n");
                return;
            }
            iPosEnd = htmlstr.IndexOf("</a>", iPos);
            if (iPosEnd < 0)
            {
                textBoxLog.AppendText("Error-7\r\n");
                return;
            }
            // The category is the text of the first link after the category label.
            string sCategory = htmlstr.Substring(iPos + 1, iPosEnd - iPos - 1);

            iPos = htmlstr.ToLower().IndexOf("<div class=\"dtext break-word\">", iPosEnd);
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-8\r\n");
                return;
            }
            iPos = htmlstr.IndexOf("\n", iPos);
            if (iPos < 0)
            {
                textBoxLog.AppendText("Error-9\r\n");
                return;
            }
            iPos++;
            // The body runs from the line after its opening div to the first </div> after it, so a
            // div nested in the body cuts the body short.
            iPosEnd = htmlstr.ToLower().IndexOf("</div>", iPos);
            if (iPosEnd < 0)
            {
                textBoxLog.AppendText("Error-10\r\n");
                return;
            }
            string sBody = htmlstr.Substring(iPos, iPosEnd - iPos);
            // Only the exact "<br />" form is removed; other br spellings stay in the body.
            sBody = sBody.Replace("<br />", "");
            sBody = sBody.Trim();
            sBody = imgReplace(sBody);

            // The last-updated line is found by either an English or a Japanese marker. Both
            // branches leave iPos at the following line break and iPosEnd at the next "<", and the
            // comment search later starts from that point.
            iPos = htmlstr.IndexOf("Last updated", iPosEnd);
            if (iPos < 0)
            {
                iPos = htmlstr.IndexOf("最終更新日&nbsp;", iPosEnd);
                if (iPos < 0)
                {
                    textBoxLog.AppendText("Error-11\r\n");
                    return;
                }
                iPos = htmlstr.IndexOf("\n", iPos);
                if (iPos < 0)
                {
                    textBoxLog.AppendText("Error-12\r\n");
                    return;
                }
                iPosEnd = htmlstr.IndexOf("<", iPos + 2);
                if (iPosEnd < 0)
                {
                    textBoxLog.AppendText("Error-13\r\n");
                    return;
                }
            }
            else
            {
                iPos = htmlstr.IndexOf("\n", iPos);
                if (iPos < 0)
                {
                    textBoxLog.AppendText("Error-14\r\n");
                    return;
                }
                iPosEnd = htmlstr.IndexOf("<", iPos + 2);
                if (iPosEnd < 0)
                {
                    textBoxLog.AppendText("Error-15\r\n");
                    return;
                }
            }
            string sTimestamp="";

            // Date mode 1 expects the last-updated text to hold the year in characters 0–3, the
            // month at 5–6, the day at 8–9 and the time from 11 on. The time's 時 and 分 become ":"
            // and 秒 is dropped, giving "MM/dd/yyyy H:m:s".
            if(comboBoxBlogDate.SelectedIndex == 1)
            {
                sTimestamp = htmlstr.Substring(iPos, iPosEnd - iPos).Trim();
                sTimestamp = sTimestamp.Substring(5, 2) + "/" + sTimestamp.Substring(8, 2) + "/" + sTimestamp.Substring(0, 4) + " " + sTimestamp.Substring(11).Replace("時", ":").Replace("分", ":").Replace("秒", "");
            }
            else
            {
                // The other mode builds the date from the entry id after "/diary/". For an id
                // yyyymmddNNNN the result is "mm/dd/yyyy 20:NN:00", so entries on the same day are
                // kept in order by the last two digits of the id.
                iPos = URL.IndexOf("/diary/");
                if (iPos < 0)
                {
                    textBoxLog.AppendText("Error-11\r\n");
                    return;
                }
                iPos = iPos + 7;
                sTimestamp = URL.Substring(iPos + 4, 2) + "/" + URL.Substring(iPos + 6, 2) + "/" + URL.Substring(iPos, 4) + " 20:" + URL.Substring(iPos+10, 2) + ":00" ;
            }
            sb.AppendLine("AUTHOR: " + BlogID);
            sb.AppendLine("DATE: " + sTimestamp);
            sb.AppendLine("TITLE: " + sTitle);
            sb.AppendLine("CATEGORY: " + sCategory);
            sb.AppendLine("-----" + "\r\n" + "BODY:" + "\r\n" + sBody);

            // Comments are searched for only after the last-updated text; iPos > 0 means the
            // comment anchor was found.
            iPos = htmlstr.ToLower().IndexOf("<a name=\"comment\">", iPosEnd);
            if (iPos > 0)
            {
                string sAuthor, sMtCmt, sURL, sdt;

                // Moving one character past the comment anchor keeps the next search from matching
                // the anchor itself.
                iPos++;
                //1つコメント
                while (true)
                {
                    // Each comment begins at the next name anchor, and the loop ends when no
                    // anchor remains. Any CE break keeps the comments already appended and stops
                    // collecting more.
                    iPos = htmlstr.ToLower().IndexOf("<a name=\"", iPos);
                    if (iPos < 0)
                    {
                        break;
                    }
                    // The first table cell is skipped, and the author is read from the
                    // right-aligned cell after it.
                    iPos = htmlstr.ToUpper().IndexOf("<TD>", iPos);
                    if (iPos < 0)
                    {
                        textBoxLog.AppendText("[CE1]");
                        break;
                    }
                    iPosEnd = htmlstr.ToUpper().IndexOf("</TD>", iPos + 2);
                    if (iPosEnd < 0)
                    {
                        textBoxLog.AppendText("[CE2]");
                        break;
                    }
                    iPos = htmlstr.ToLower().IndexOf("<td align=\"right\">", iPosEnd);
                    if (iPos < 0)
                    {
                        textBoxLog.AppendText("[CE3]");
                        break;
                    }
                    iPos = htmlstr.IndexOf(">", iPos) + 1;
                    iPosEnd = htmlstr.ToUpper().IndexOf("</TD>", iPos + 2);
                    if (iPosEnd < 0)
                    {
                        textBoxLog.AppendText("[CE4]");
                        break;
                    }
                    sAuthor = htmlstr.Substring(iPos, iPosEnd - iPos).Trim();
                    // When the author cell holds a link to the blog host after position 0, the URL
                    // is the text up to the closing quote, and the author becomes the link text
                    // between ">" and the next "<".
                    int iPos2 = sAuthor.IndexOf("http://plaza.rakuten.co.jp/");
                    if (iPos2 > 0)
                    {
                        sURL = sAuthor.Substring(iPos2, sAuthor.IndexOf("\"", iPos2) - iPos2);
                        sAuthor = sAuthor.Substring(sAuthor.IndexOf(">", iPos2) + 1);
                        sAuthor = sAuthor.Substring(0, sAuthor.IndexOf("<"));
                    }
                    else
                    {
                        sURL = "";
                    }
                    iPos = htmlstr.ToLower().IndexOf("<div class=\"lo\">", iPosEnd);
                    if (iPos < 0)
                    {
                        textBoxLog.AppendText("[CE5]");
                        break;
                    }
                    // The comment text begins two characters past the div tag's ">" and ends at
                    // the last "(" before the right-aligned div. The text between that "(" and the
                    // next ")" is the comment date.
                    iPos = htmlstr.IndexOf(">", iPos) + 2;
                    iPos2 = htmlstr.IndexOf("<div align=\"right\">", iPos + 2);
                    if (iPos2 < 0)
                    {
                        textBoxLog.AppendText("[CE6]");
                        break;
                    }
                    iPosEnd = htmlstr.LastIndexOf("(", iPos2);
                    if (iPosEnd < 0)
                    {
                        textBoxLog.AppendText("[CE7]");
                        break;
                    }
                    sMtCmt = Regex.Replace(htmlstr.Substring(iPos, iPosEnd - iPos), "<br>", "", RegexOptions.IgnoreCase);
                   
                    iPos = iPosEnd + 1;
                    iPosEnd = htmlstr.IndexOf(")", iPos + 2);
                    if (iPosEnd < 0)
                    {
                        textBoxLog.AppendText("[CE8]");
                        break;
                    }
                    sdt = htmlstr.Substring(iPos, iPosEnd - iPos);
                    try
                    {
                        sdt = timestampchg(sdt);
                    }
                    catch (Exception)
                    {
                        textBoxLog.AppendText("[CE9]");
                        break;
                    }

                    // A URL line is written only for authors whose cell had a host link.
                    sb.AppendLine("-----");
                    sb.AppendLine("COMMENT:");
                    sb.AppendLine("AUTHOR: " + sAuthor);
                    if (sURL.Length > 0)
                    {
                        sb.AppendLine("URL: " + sURL);
                    }
                    sb.AppendLine("DATE: " + sdt);
                    sb.AppendLine(sMtCmt);
                }
 			}
            // Every entry ends with empty extended-body, excerpt and keyword sections, and then
            // the eight-dash separator before the next record.
            sb.AppendLine("-----");
            sb.AppendLine("EXTENDED BODY:");
            sb.AppendLine("");
            sb.AppendLine("-----");
            sb.AppendLine("EXCERPT:");
            sb.AppendLine("");
            sb.AppendLine("-----");
            sb.AppendLine("KEYWORDS:");
            sb.AppendLine("");
            sb.AppendLine("-----");
            sb.AppendLine("");
            sb.AppendLine("");
            sb.AppendLine("--------");
            
            textBoxLog.AppendText("OK" + "\r\n");

        }
        /// <summary>
        /// URL is "/&lt;id&gt;/backnumber/yyyymm". The last six digits are compared with the bounds
        /// divided by 100, since yyyymmdd / 100 gives yyyymm, so months outside the range are
        /// skipped without a fetch. Each daily link found is handed to getDailyHtml, and the links
        /// are returned joined by CRLF.
        /// </summary>
        private string getMonthHtml(string URL)
        {
            string aRet = "";
            int iPos,iPosEnd;
            string sDiaryUrl;
            long l;

            l = long.Parse(URL.Substring(URL.Length - 6));
            if (BlogStartDay > 0 && (l < (BlogStartDay / 100)))
            {
                return "";
            }
            if (BlogEndDay > 0 && (l > (BlogEndDay / 100)))
            {
                return "";
            }
            pStatus(0, "http://plaza.rakuten.co.jp" + URL);

            Stream st = webClient.OpenRead("http://plaza.rakuten.co.jp" + URL);
            counter();

            StreamReader sr = new StreamReader(st, System.Text.Encoding.UTF8);
            string htmlstr = sr.ReadToEnd();
            st.Close();

            // Dropping the 17 characters "backnumber/yyyymm" leaves "/<id>/". Adding "diary/"
            // gives the protocol-relative link prefix, and "http:" is put in front of it before
            // each fetch.
            sDiaryUrl = "//plaza.rakuten.co.jp" + URL.Substring(0, URL.Length - 17 ) + "diary/";

            // Links are only searched for after the list marker, and a page without the marker
            // yields no entries.
            iPos = htmlstr.IndexOf("\"loList\"");
            if (iPos > 0)
            {
                iPos = htmlstr.IndexOf(sDiaryUrl, iPos);
                while (iPos > 0)
                {
                    iPos = htmlstr.IndexOf(sDiaryUrl, iPos);
                    if (iPos <= 0)
                    {
                        break;
                    }
                    iPosEnd = htmlstr.IndexOf("\"", iPos);
                    if (iPosEnd <= 0)
                    {
                        break;
                    }
                    // A daily link ends in "/" and is longer than the bare diary prefix.
                    if (htmlstr.Substring(iPosEnd-1,1) == "/" && htmlstr.Substring(iPos, iPosEnd - iPos)!= sDiaryUrl)
                    {
                        aRet = aRet + htmlstr.Substring(iPos, iPosEnd - iPos) + "\r\n";
                        // A link shorter than 20 characters brings up a message box showing it
                        // together with the 20 characters after it, and processing then continues.
                        if (iPosEnd - iPos < 20)
                        {
                            string s = htmlstr.Substring(iPos, iPosEnd - iPos + 20);
                            System.Windows.Forms.MessageBox.Show(s, "注意");
                        }
                        getDailyHtml("http:" + htmlstr.Substring(iPos, iPosEnd - iPos));
                    }
                    // The scan moves on to the list item's closing tag, so each item adds at most
                    // one link.
                    iPosEnd = htmlstr.ToUpper().IndexOf("</LI>", iPosEnd);
                    
                    iPos = iPosEnd + 2;

                    // Cancellation is checked after each entry, so the entry in progress is
                    // completed first.
                    if (fStop == true)
                    {
                        break;
                    }
                    Application.DoEvents();
 
                }
                Application.DoEvents();
            }
            else
            {
                Application.DoEvents();

            }

            return aRet;
        }

        /// <summary>
        /// Walks months from the end picker's month back to the start picker's month, newest first,
        /// by comparing yyyy*100+mm values. For example, after month 01 of year Y the loop moves to
        /// month 12 of Y-1. The walk also stops when cancel is set or the year falls below zero.
        /// ErrCnt is reset here, so it counts only this run's image failures.
        /// </summary>
        private void getMonthBlog(string URL)
        {
            string s = "";
            DateTime dt;
            int iy, im, iSy, iSm;

             ErrCnt = 0;
            pStatus(0, "http://plaza.rakuten.co.jp" + URL);
            Stream st = webClient.OpenRead("http://plaza.rakuten.co.jp" + URL);
            counter();
            StreamReader sr = new StreamReader(st, System.Text.Encoding.UTF8);
            string htmlstr = sr.ReadToEnd();
            st.Close();

            dt = dateTimePickerEDay.Value;
            iy = dt.Year;
            im = dt.Month;

            dt = dateTimePickerSDay.Value;
            iSy = dt.Year;
            iSm = dt.Month;

            while (true)
            {
                if ((iy * 100 + im) < (iSy * 100 + iSm)) {
                    return;
                }
                // Month and year are zero-padded, which gives the six-digit suffix that
                // getMonthHtml parses back.
                s = s + getMonthHtml(URL + iy.ToString("0000") + im.ToString("00"));
                im--;
                if (im == 0)
                {
                    im = 12;
                    iy--;
                }
                if (iy < 0)
                {
                    return;
                }
                if (fStop == true)
                {
                    return;
                }
                Application.DoEvents();

            }
        }


        /// <summary>
        /// Runs a whole backup in a fixed order: save the settings, validate the inputs, derive the
        /// range, check the blog page, lock the inputs, fetch, write blog.txt, report and unlock.
        /// Returning at any check before the lock leaves the controls as they were.
        /// </summary>
        private void ButtonStart_Click(object sender, EventArgs e)
        {
            settingSave();

            //入力確認
            if(textBoxBlogID.Text.Length == 0)
            {
                MessageBox.Show("ユーザーIDが設定されていません", "注意", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            BlogID = textBoxBlogID.Text.ToLower();

            if (textBoxBakFolder.Text.Length == 0)
            {
                MessageBox.Show("保存先が指定されていません", "注意", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (System.IO.Directory.Exists(textBoxBakFolder.Text) == false)
            {
                MessageBox.Show("保存先が見つかりません。再設定してください。", "注意", MessageBoxButtons.OK, MessageBoxIcon.Error);
               return;
            }
            if (textBoxImgPath.Text.Length == 0)
            {
                MessageBox.Show("画像パスが指定されていません", "注意", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ImgPath = textBoxImgPath.Text;
            // A trailing "/" lets getImg's file name be joined directly to the image path.
            if (ImgPath.Length>0 && ImgPath.Substring(ImgPath.Length-1) != "/")
            {
                ImgPath = ImgPath + "/";
            }
            // Day numbers such as Y*10000 + M*100 + D keep date order as numeric order, so plain
            // comparisons work.
            BlogStartDay = dateTimePickerSDay.Value.Year * 10000 + dateTimePickerSDay.Value.Month * 100 + dateTimePickerSDay.Value.Day;
            BlogEndDay = dateTimePickerEDay.Value.Year * 10000 + dateTimePickerEDay.Value.Month * 100 + dateTimePickerEDay.Value.Day;

            if(BlogStartDay >0 && BlogEndDay > 0 && BlogStartDay > BlogEndDay )
            {
                MessageBox.Show("保存終了日が保存開始日より前になっています。", "注意", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            textBoxLog.Clear();
            textBoxLog.ForeColor = Color.Black;

            textBoxLog.AppendText("ブログURLの確認をしています。" + "\r\n");
            Application.DoEvents();
            // A new client for each run. It is disposed on the failed-check path or after the file
            // is written.
            webClient = new WebClient();
 
            //入力受付停止
            ButtonStart.Enabled = false;
            buttonViewCheck.Enabled = false;

            //ブログ登録確認
            try
            {
                pStatus(0, "http://plaza.rakuten.co.jp/" + BlogID + "/backnumber/");

                // Only existence is checked here; the page is closed without being read.
                Stream st = webClient.OpenRead("http://plaza.rakuten.co.jp/" + BlogID + "/backnumber/");
                counter();
                st.Close();
            }
            catch (WebException)
            {
                MessageBox.Show("指定されたブログページが存在しません。", "注意", MessageBoxButtons.OK, MessageBoxIcon.Error);
                webClient.Dispose();
                textBoxLog.AppendText("バックアップを中断します。" + "\r\n");
                ButtonStart.Enabled = true;
                buttonViewCheck.Enabled = true;
                labelMark.Text = "";
                return;
            }
            // 変換開始
            ButtonStart.Text = "変換中";
            ButtonStart.Enabled = false;
            buttonCANCEL.Enabled = true;
            buttonViewCheck.Enabled = false;
            comboBoxBlogSelect.Enabled = false;
            comboBoxEncode.Enabled = false;
            comboBoxBlogDate.Enabled = false;
            dateTimePickerSDay.Enabled = false;
            dateTimePickerEDay.Enabled = false;
            textBoxBlogID.Enabled = false;
            textBoxImgPath.Enabled = false;
            buttonFolderChg.Enabled = false;

            textBoxLog.AppendText("バックアップを開始します。" + "\r\n");
            Application.DoEvents();

            // The record buffer, the image maps and the stop flag are reset before every run, so
            // runs share no state.
            sb = new StringBuilder();
            ImgFileListClear();
            fStop = false;

            try
            {
                // A WebException ends fetching, but control falls through, so whatever was
                // collected is still written. Other exception types are not caught here.
                getMonthBlog("/" + BlogID + "/backnumber/");
            }
            catch (WebException ex2)
            {
                textBoxLog.AppendText(ex2.Message + "\r\n" + "バックアップを中断します。" + "\r\n");
                textBoxLog.ForeColor = Color.Red;
            }

            // Index 0 writes with the StreamWriter default encoding (UTF-8) and LF line ends.
            // Index 1 uses code page 51932 with LF, and index 2 uses code page 932 and keeps CRLF.
            // These follow the order of the encoding list items, and any other index writes no
            // file.
            switch (comboBoxEncode.SelectedIndex)
            {
                case 0:
                    sb=sb.Replace("\r\n", "\n");
                    // The file name is joined straight onto BakFolder, which therefore has to end
                    // with a separator.
                    System.IO.StreamWriter sw0 = new System.IO.StreamWriter(BakFolder + "blog.txt", false);
                    sw0.Write(sb.ToString());
                    sw0.Close();
                    break;
                case 1:
                    System.IO.StreamWriter sw1 = new System.IO.StreamWriter(BakFolder + "blog.txt", false, Encoding.GetEncoding(51932));
                    sb = sb.Replace("\r\n", "\n");
                    sw1.Write(sb.ToString());
                    sw1.Close();
                    break;
                case 2:
                    System.IO.StreamWriter sw2 = new System.IO.StreamWriter(BakFolder + "blog.txt", false, Encoding.GetEncoding(932));
                    sw2.Write(sb.ToString());
                    sw2.Close();
                    break;
            }
                    // Image failures are reported after the file is written, and they turn the
                    // whole log red.
                    if (ErrCnt >0)
                    {
                        textBoxLog.AppendText("画像取得で" + ErrCnt.ToString() + "個のファイルの取得に失敗しました。確認してください。"+"\r\n");
                        textBoxLog.ForeColor = Color.Red;
                    }
            textBoxLog.AppendText("変換が終了しました");
            webClient.Dispose();

            //入力受付開始
            //変換終了
            labelMark.Text = "";
            ButtonStart.Text = "バックアップ開始";
            ButtonStart.Enabled = true;
            buttonCANCEL.Enabled = false;
            buttonViewCheck.Enabled = true;
            comboBoxBlogSelect.Enabled = true;
            comboBoxEncode.Enabled = true;
            comboBoxBlogDate.Enabled = true;
            dateTimePickerSDay.Enabled = true;
            dateTimePickerEDay.Enabled = true;
            textBoxBlogID.Enabled = true;
            textBoxImgPath.Enabled = true;
            buttonFolderChg.Enabled = true;

            toolStripStatusLabel1.Text = "バックアップが終了しました";
 
        }

        private void ButtonFolderChg_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current folder, and a trailing separator is added so later
            // concatenated paths land inside it.
            folderBrowserDialog1.SelectedPath = BakFolder;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                BakFolder = folderBrowserDialog1.SelectedPath;
                if(BakFolder.Substring(BakFolder.Length-1,1) != Path.DirectorySeparatorChar.ToString())
                {
                    BakFolder = BakFolder + Path.DirectorySeparatorChar;
                }
                textBoxBakFolder.Text = BakFolder;
            }
        }

        /// <summary>
        /// The main form stays open only when the consent dialog returns OK. Defaults are set
        /// before settingLoad so that saved values replace them. Setting the id text also raises
        /// TextChanged, which refreshes the URL label.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            ConsentForm fm = new ConsentForm();

            if (fm.ShowDialog() == DialogResult.OK)
            {
                comboBoxEncode.SelectedIndex = 0;
                comboBoxBlogDate.SelectedIndex= 0;
                comboBoxBlogSelect.SelectedIndex = 0;
                textBoxBlogID.Text = "user";
                textBoxImgPath.Text = "imgxxxx/";
                settingLoad();
            }
            else
            {
                Close();
            }
        }

        private void ButtonViewCheck_Click(object sender, EventArgs e)
        {
            ViewerForm fb = new ViewerForm();
            // Values are passed as they stand; before any start click, ImgPath has no trailing "/"
            // added.
            fb.OutputFolder = BakFolder;
            fb.PathPrefix = ImgPath;
            fb.EncodingIndex = comboBoxEncode.SelectedIndex;
            fb.ShowDialog();
        }

        private void ButtonCANCEL_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The run stops at the next check between entries or months, and
            // the start click re-enables the controls afterwards.
            fStop = true;
            buttonCANCEL.Enabled = false;
        }

        private void comboBoxBlogSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For service index 0, the label shows the blog address built from the host and the
            // typed id.
            if(comboBoxBlogSelect.SelectedIndex == 0)
            {
                labelBlogUrl.Text = "http://plaza.rakuten.co.jp/" + textBoxBlogID.Text + "/";
            }
        }

        private void textBoxBlogID_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxBlogSelect.SelectedIndex == 0)
            {
                labelBlogUrl.Text = "http://plaza.rakuten.co.jp/" + textBoxBlogID.Text + "/";
            }
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the tooltip, before the base
        /// form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The item order of the encoding list decides the start click's
        /// switch cases, and index 1 of the date-mode list selects the last-updated timestamp in
        /// getDailyHtml.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlogBackupForm));
            this.label1 = new System.Windows.Forms.Label();
            this.ButtonStart = new System.Windows.Forms.Button();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.textBoxImgPath = new System.Windows.Forms.TextBox();
            this.buttonFolderChg = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxBakFolder = new System.Windows.Forms.TextBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.comboBoxEncode = new System.Windows.Forms.ComboBox();
            this.textBoxBlogID = new System.Windows.Forms.TextBox();
            this.buttonViewCheck = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.dateTimePickerSDay = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerEDay = new System.Windows.Forms.DateTimePicker();
            this.labelBlogUrl = new System.Windows.Forms.Label();
            this.labelMark = new System.Windows.Forms.Label();
            this.buttonCANCEL = new System.Windows.Forms.Button();
            this.comboBoxBlogDate = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxBlogSelect = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 89);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "ブログURL：";
            // 
            // ButtonStart
            // 
            this.ButtonStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonStart.Location = new System.Drawing.Point(121, 294);
            this.ButtonStart.Name = "buttonStart";
            this.ButtonStart.Size = new System.Drawing.Size(102, 34);
            this.ButtonStart.TabIndex = 2;
            this.ButtonStart.Text = "バックアップ開始";
            this.toolTip1.SetToolTip(this.ButtonStart, "ブログのバックアップを開始します");
            this.ButtonStart.UseVisualStyleBackColor = true;
            this.ButtonStart.Click += new System.EventHandler(this.ButtonStart_Click);
            // 
            // textBoxLog
            // 
            this.textBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxLog.Location = new System.Drawing.Point(14, 347);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxLog.Size = new System.Drawing.Size(415, 134);
            this.textBoxLog.TabIndex = 3;
            // 
            // textBoxImgPath
            // 
            this.textBoxImgPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxImgPath.Location = new System.Drawing.Point(121, 157);
            this.textBoxImgPath.Name = "textBoxImgPath";
            this.textBoxImgPath.Size = new System.Drawing.Size(308, 19);
            this.textBoxImgPath.TabIndex = 5;
            this.toolTip1.SetToolTip(this.textBoxImgPath, "公開する場合の画像ファイルのパス名を指定 ");
            // 
            // buttonFolderChg
            // 
            this.buttonFolderChg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFolderChg.Location = new System.Drawing.Point(361, 122);
            this.buttonFolderChg.Name = "buttonFolderChg";
            this.buttonFolderChg.Size = new System.Drawing.Size(66, 23);
            this.buttonFolderChg.TabIndex = 6;
            this.buttonFolderChg.Text = "変更";
            this.toolTip1.SetToolTip(this.buttonFolderChg, "保存先を指定します。");
            this.buttonFolderChg.UseVisualStyleBackColor = true;
            this.buttonFolderChg.Click += new System.EventHandler(this.ButtonFolderChg_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 160);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "公開用の画像パス";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "保存先フォルダ：";
            // 
            // textBoxBakFolder
            // 
            this.textBoxBakFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxBakFolder.Location = new System.Drawing.Point(121, 124);
            this.textBoxBakFolder.Name = "textBoxBakFolder";
            this.textBoxBakFolder.ReadOnly = true;
            this.textBoxBakFolder.Size = new System.Drawing.Size(234, 19);
            this.textBoxBakFolder.TabIndex = 10;
            this.toolTip1.SetToolTip(this.textBoxBakFolder, "保存先のフォルダ名");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 195);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "保存期間 ";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(229, 192);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 13;
            this.label5.Text = "～";
            // 
            // comboBoxEncode
            // 
            this.comboBoxEncode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncode.FormattingEnabled = true;
            this.comboBoxEncode.Items.AddRange(new object[] {
            "UTF-8",
            "EUC-JP",
            "Sift-JIS"});
            this.comboBoxEncode.Location = new System.Drawing.Point(121, 222);
            this.comboBoxEncode.Name = "comboBoxEncode";
            this.comboBoxEncode.Size = new System.Drawing.Size(193, 20);
            this.comboBoxEncode.TabIndex = 16;
            this.toolTip1.SetToolTip(this.comboBoxEncode, "保存ファイルのｴﾝｺｰﾄﾞを指定してください。\r\n不明な場合は、UTF-8で試してください。");
            // 
            // textBoxBlogID
            // 
            this.textBoxBlogID.Location = new System.Drawing.Point(121, 45);
            this.textBoxBlogID.Name = "textBoxBlogID";
            this.textBoxBlogID.Size = new System.Drawing.Size(119, 19);
            this.textBoxBlogID.TabIndex = 17;
            this.toolTip1.SetToolTip(this.textBoxBlogID, "http://plaza.rakuten.co.jp/ に続く文字列です");
            this.textBoxBlogID.TextChanged += new System.EventHandler(this.textBoxBlogID_TextChanged);
            // 
            // buttonViewCheck
            // 
            this.buttonViewCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonViewCheck.Location = new System.Drawing.Point(340, 294);
            this.buttonViewCheck.Name = "buttonViewCheck";
            this.buttonViewCheck.Size = new System.Drawing.Size(87, 34);
            this.buttonViewCheck.TabIndex = 23;
            this.buttonViewCheck.Text = "データ確認";
            this.toolTip1.SetToolTip(this.buttonViewCheck, "バックアップデータの確認のための簡易表示機能です。");
            this.buttonViewCheck.UseVisualStyleBackColor = true;
            this.buttonViewCheck.Click += new System.EventHandler(this.ButtonViewCheck_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 227);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(74, 12);
            this.label6.TabIndex = 15;
            this.label6.Text = "保存エンコード";
            // 
            // dateTimePickerSDay
            // 
            this.dateTimePickerSDay.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerSDay.Location = new System.Drawing.Point(121, 189);
            this.dateTimePickerSDay.Name = "dateTimePickerSDay";
            this.dateTimePickerSDay.Size = new System.Drawing.Size(102, 19);
            this.dateTimePickerSDay.TabIndex = 18;
            // 
            // dateTimePickerEDay
            // 
            this.dateTimePickerEDay.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerEDay.Location = new System.Drawing.Point(252, 189);
            this.dateTimePickerEDay.Name = "dateTimePickerEDay";
            this.dateTimePickerEDay.Size = new System.Drawing.Size(100, 19);
            this.dateTimePickerEDay.TabIndex = 19;
            // 
            // labelBlogUrl
            // 
            this.labelBlogUrl.AutoSize = true;
            this.labelBlogUrl.Location = new System.Drawing.Point(119, 89);
            this.labelBlogUrl.Name = "labelBlogUrl";
            this.labelBlogUrl.Size = new System.Drawing.Size(11, 12);
            this.labelBlogUrl.TabIndex = 22;
            this.labelBlogUrl.Text = "/";
            // 
            // labelMark
            // 
            this.labelMark.AutoSize = true;
            this.labelMark.Location = new System.Drawing.Point(34, 305);
            this.labelMark.Name = "labelMark";
            this.labelMark.Size = new System.Drawing.Size(25, 12);
            this.labelMark.TabIndex = 24;
            this.labelMark.Text = "［　］";
            // 
            // buttonCANCEL
            // 
            this.buttonCANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCANCEL.Enabled = false;
            this.buttonCANCEL.Location = new System.Drawing.Point(238, 294);
            this.buttonCANCEL.Name = "buttonCANCEL";
            this.buttonCANCEL.Size = new System.Drawing.Size(87, 34);
            this.buttonCANCEL.TabIndex = 25;
            this.buttonCANCEL.Text = "中断";
            this.buttonCANCEL.UseVisualStyleBackColor = true;
            this.buttonCANCEL.Click += new System.EventHandler(this.ButtonCANCEL_Click);
            // 
            // comboBoxBlogDate
            // 
            this.comboBoxBlogDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBlogDate.FormattingEnabled = true;
            this.comboBoxBlogDate.Items.AddRange(new object[] {
            "ブログのURLから連番で作成",
            "最終更新日時を使用する"});
            this.comboBoxBlogDate.Location = new System.Drawing.Point(121, 259);
            this.comboBoxBlogDate.Name = "comboBoxBlogDate";
            this.comboBoxBlogDate.Size = new System.Drawing.Size(193, 20);
            this.comboBoxBlogDate.TabIndex = 26;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 266);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 12);
            this.label8.TabIndex = 27;
            this.label8.Text = "投稿日時";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(12, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(93, 12);
            this.label9.TabIndex = 28;
            this.label9.Text = "ブログサービス選択";
            // 
            // comboBoxBlogSelect
            // 
            this.comboBoxBlogSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBlogSelect.FormattingEnabled = true;
            this.comboBoxBlogSelect.Items.AddRange(new object[] {
            "楽天ブログ"});
            this.comboBoxBlogSelect.Location = new System.Drawing.Point(121, 10);
            this.comboBoxBlogSelect.Name = "comboBoxBlogSelect";
            this.comboBoxBlogSelect.Size = new System.Drawing.Size(164, 20);
            this.comboBoxBlogSelect.TabIndex = 29;
            this.comboBoxBlogSelect.SelectedIndexChanged += new System.EventHandler(this.comboBoxBlogSelect_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(63, 12);
            this.label10.TabIndex = 30;
            this.label10.Text = "ユーザー名：";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 491);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(441, 23);
            this.statusStrip1.TabIndex = 31;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(318, 18);
            this.toolStripStatusLabel1.Text = "項目を設定して[バックアップ開始]ボタンで開始します。";
            // 
            // BlogBackupForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(441, 514);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.comboBoxBlogSelect);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.comboBoxBlogDate);
            this.Controls.Add(this.buttonCANCEL);
            this.Controls.Add(this.labelMark);
            this.Controls.Add(this.buttonViewCheck);
            this.Controls.Add(this.labelBlogUrl);
            this.Controls.Add(this.dateTimePickerEDay);
            this.Controls.Add(this.dateTimePickerSDay);
            this.Controls.Add(this.textBoxBlogID);
            this.Controls.Add(this.comboBoxEncode);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxBakFolder);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonFolderChg);
            this.Controls.Add(this.textBoxImgPath);
            this.Controls.Add(this.textBoxLog);
            this.Controls.Add(this.ButtonStart);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.Text = "ブログデータバックアップ　 Ver.0.5.2";
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
