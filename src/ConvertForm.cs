/*
 * Converts mbox archives into Notes databases (.nsf) from a Windows form. The user picks single or
 * multiple mode and an output path, and convertButton_Click checks that path and starts a worker
 * thread. The thread copies a mail.nsf template from the application folder and passes each
 * archive to SaveMBoxIntoNSF. That method splits the archive into messages at lines starting with
 * "From ", writes each one to a temporary .eml file and hands it to SaveIntoNSF, which reads it
 * with Aspose.Email and stores it as a Notes memo. The worker shares m_session, dbMail, tot, incrX
 * and the static SB with these methods, and reports to the form through Display methods that
 * marshal onto the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Domino;
using System.IO;
using Aspose.Email.Outlook;
using Aspose.Email.Mail;

namespace MBoxToNsfConverter
{
    public partial class ConvertForm : Form
    {
        public string Gpst = string.Empty;
        /// <summary>
        /// Paths of the mbox archives, processed in list order by both conversion methods. Nothing
        /// in this class fills it, so it must hold the paths before Convert is clicked.
        /// </summary>
        public List<string> arr_Selected_Folders_Updated = new List<string>();
        /// <summary>
        /// The worker thread sets the session and the target database before calling
        /// SaveMBoxIntoNSF. SaveIntoNSF reads both, so it only works after that setup.
        /// </summary>
        private NotesSession m_session = null;
        private NotesDatabase dbMail = null;
        /// <summary>
        /// Running count of stored messages across every archive in one run. It is shown after each
        /// message.
        /// </summary>
        int tot = 0;
        /// <summary>
        /// Set only by browseButton_Click. It holds a .nsf file path in single mode and a folder
        /// path in multiple mode.
        /// </summary>
        string OutputLocation = string.Empty;
        string DFolder = string.Empty;
        /// <summary>What failed in the current run; the finish shows it instead of the success message.</summary>
        string ErrorMessage = string.Empty;
        /// <summary>
        /// Counts messages within the current archive, starting at 1. SaveMBoxIntoNSF stops reading
        /// the archive once this reaches 10.
        /// </summary>
        int incrX = 1;

        public ConvertForm()
        {
            InitializeComponent();
            Application.DoEvents();
        }       
    

        public void convertButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.OutputLocation == string.Empty)
                {
                    MessageBox.Show("Please select output location.");
                    return;
                }
                // Single mode needs a path ending in .nsf; case and surrounding spaces are
                // ignored, so " C:\Out\A.NSF " passes.
                if (this.rdSingle.Checked && !this.OutputLocation.Trim().ToLower().EndsWith(".nsf"))
                {
                    MessageBox.Show("Please select correct output location.");
                    return;
                }
                // Multiple mode treats the path as a folder and refuses anything with an
                // extension, so a folder named "Mail.box" is refused too.
                if (this.rdMultiple.Checked && System.IO.Path.HasExtension(this.OutputLocation.Trim().ToLower()))
                {
                    MessageBox.Show("Please select correct output location.");
                    return;
                }
                this.lblMess1.Text = string.Empty;
                // The running count and the failures are reset here for each conversion run. incrX
                // is reset for each file in SaveMBoxIntoNSF instead.
                tot = 0;               
                ErrorMessage = string.Empty;
                // The conversion runs on its own thread so the form keeps responding. The thread
                // reaches the controls only through the Display methods, which Invoke onto the UI
                // thread.
                if (this.rdSingle.Checked)
                {
                    Thread conversionThread = new Thread(new ThreadStart(Create_NSF_From_MBox_Single));
                    conversionThread.Start();
                }
                else
                {
                    Thread conversionThread = new Thread(new ThreadStart(Create_NSF_From_MBox_Multiple));
                    conversionThread.Start();
                }
            }
            catch
            {
            }
        }

        public void browseButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The dialog depends on the mode chosen at browse time. If the mode is switched
                // afterwards, the old path stays, and convertButton_Click's extension checks then
                // reject it.
                if (this.rdSingle.Checked)
                {
                    DialogResult DR = saveFileDialog1.ShowDialog();
                    if (DR != DialogResult.Cancel)
                    {
                        txtOutput.Text = saveFileDialog1.FileName;
                        this.OutputLocation = saveFileDialog1.FileName;
                    }
                }
                else
                {
                    DialogResult DR = folderBrowserDialog1.ShowDialog();
                    if (DR != DialogResult.Cancel)
                    {
                        txtOutput.Text = folderBrowserDialog1.SelectedPath;
                        this.OutputLocation = folderBrowserDialog1.SelectedPath;
                    }
                }
            }
            catch
            {
            }
        }

        private delegate void _DisplayMessageDetails(int Index);
        /// <summary>
        /// Index codes: 0 swaps in the marquee bar, -1 marks the end, -2 reports an existing file,
        /// and any other value is shown as a message count. When called off the UI thread, it calls
        /// itself again through Invoke, which waits until the UI thread has run it.
        /// </summary>
        private void DisplayMessageDetails(int Index)
        {
            try
            {
                if (this.lblTotalMails.InvokeRequired)
                {
                    _DisplayMessageDetails myInvoker = new _DisplayMessageDetails(this.DisplayMessageDetails);
                    this.Invoke(myInvoker, new object[] { Index });
                }
                else
                {
                    if (Index == 0)
                    {
                        this.progressBar1.Visible = false;
                        this.progressBar2.Visible = true;
                        this.lblTotalMails.Visible = true;
                    }
                    else if (Index == -1)
                    {
                        this.progressBar1.Visible = true;
                        this.progressBar2.Visible = false;
                        this.lblTotalMails.Text = "NSF File created.";
                    }
                    else if (Index == -2)
                    {
                        string mess = "Mails.nsf or names.nsf file already exists in the same location." + Environment.NewLine + "Please select some different output location";
                        this.progressBar1.Visible = true;
                        this.progressBar2.Visible = false;
                        this.lblMess1.Text = mess;
                        this.lblTotalMails.Text = string.Empty;
                    }
                    else
                    {
                        this.lblTotalMails.Text = Index.ToString() + " messages processed";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Stores one .eml file as a memo in dbMail. file is the mbox path and is used only to name
        /// the Notes folder. Each field is set in its own try, so one failing field does not stop
        /// the others. Only a failed save keeps the document out of the database.
        /// </summary>
        void SaveIntoNSF(string file, string EMLPath)
        {
            try
            {
                NotesDocument doc = dbMail.CreateDocument();
                MailMessage message = MailMessage.Load(EMLPath, new EmlLoadOptions());
                MapiMessage msg = MapiMessage.FromMailMessage(message);
                // The body is written as an HTML MIME entity taken from BodyHtml. If this fails,
                // the memo is still saved without a body.
                NotesStream notesStreamHTML = m_session.CreateStream();
                try
                {
                    notesStreamHTML.WriteText(msg.BodyHtml, EOL_TYPE.EOL_NONE);
                    NotesMIMEEntity body = doc.CreateMIMEEntity("Body");
                    body.SetContentFromText(notesStreamHTML, "text/HTML;charset=UTF-8", MIME_ENCODING.ENC_IDENTITY_7BIT);
                }
                catch
                {
                }
                try
                {
                    doc.ReplaceItemValue("Form", "Memo");
                }
                catch
                {
                }
                try
                {
                    doc.ReplaceItemValue("Subject", msg.Subject);
                }
                catch
                {
                }
                try
                {
                    doc.ReplaceItemValue("SendTo", msg.DisplayTo);
                }
                catch
                {
                }
                try
                {
                    doc.ReplaceItemValue("CopyTo", msg.DisplayCc);
                }
                catch
                {
                }
                try
                {
                    doc.ReplaceItemValue("BlindCopyTo", msg.DisplayBcc);
                }
                catch
                {
                }
                try
                {
                    doc.ReplaceItemValue("From", msg.SenderEmailAddress);
                }
                catch
                {
                }
                ArrayList arrtemp = new ArrayList();
                try
                {

                    NotesRichTextItem rti = doc.CreateRichTextItem("Attachment");
                    // Attachments are written to disk first because EmbedObject takes a file path.
                    string TempLocation = System.IO.Path.GetTempPath() + "tempAttachments_to_be_deleted\\";
                    if (!Directory.Exists(TempLocation)) Directory.CreateDirectory(TempLocation);
                    foreach (MapiAttachment att in msg.Attachments)
                    {
                        try
                        {                            
                            // GetFileName drops any directory part of the attachment name. The
                            // full-path check then skips any name that still resolves outside the
                            // temp folder; for example ".." would point at its parent and is
                            // skipped.
                            string savelocationAtt = TempLocation + Path.GetFileName(att.LongFileName);
                            if (!Path.GetFullPath(savelocationAtt).StartsWith(Path.GetFullPath(TempLocation), StringComparison.OrdinalIgnoreCase))
                                continue;
                            att.Save(savelocationAtt);
                            // Saved files are recorded so they can be deleted after the document
                            // is saved.
                            arrtemp.Add(savelocationAtt);
                            rti.EmbedObject(EMBED_TYPE.EMBED_ATTACHMENT, "", savelocationAtt, "Attachment");
                        }
                        catch
                        {
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    doc.Save(true, true, false);
                    // The folder is named after the archive file including its extension, so
                    // "D:\box\Inbox.mbox" files its memos under "Inbox.mbox". The true argument
                    // lets Notes create the folder if it does not exist yet.
                    doc.PutInFolder(Path.GetFileName(file), true);
                }
                catch
                {
                }
                // Temp attachments are deleted only after the save, because the embedded objects
                // were read from these files.
                if (arrtemp.Count > 0)
                {
                    foreach (string s in arrtemp)
                    {
                        File.Delete(s);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Single mode puts every archive into one database, and SaveIntoNSF keeps them apart as
        /// one folder per archive. Any failure outside the per-archive loop is stored in
        /// ErrorMessage, so the finish reports the run as failed.
        /// </summary>
        private void Create_NSF_From_MBox_Single()
        {
            try
            {
                this.DisplayMessageDetailsNSF(0);
                string CDir = AppDomain.CurrentDomain.BaseDirectory;
                m_session = new NotesSession();
                m_session.Initialize("");
                // The template mail.nsf must sit in the application's base directory. Every output
                // database is a copy of it.
                NotesDatabase tdb = m_session.GetDatabase("", CDir + "\\mail.nsf", true);
                try
                {
                    dbMail = tdb.CreateCopy("", this.OutputLocation, 0);
                }
                catch
                {
                    // If the copy throws, a sibling name is tried: "C:\Out\Mail.nsf" becomes
                    // "c:\out\mail_copy.nsf", lowercased because of ToLower. If that also fails,
                    // the run stops with that failure, so that no message goes into an earlier database.
                    dbMail = tdb.CreateCopy("", this.OutputLocation.ToLower().Replace(".nsf", "_copy.nsf"), 0);
                }
                // A failing archive is skipped and the loop moves on to the next one.
                foreach (string str in arr_Selected_Folders_Updated)
                {
                    try
                    {
                        this.DisplayMessageDetailsMBOX("Processing..." + Path.GetFileName(str));
                        this.SaveMBoxIntoNSF(str);
                    }
                    catch
                    {
                    }
                }
                this.m_session = null;
                // -1 ends the run, re-enables the Convert button and shows either the result or
                // ErrorMessage.
                this.DisplayMessageDetailsNSF(-1);
            }
            catch (Exception ex)
            {
                this.ErrorMessage = ex.Message;
                this.DisplayMessageDetailsNSF(-1);
            }
        }

        /// <summary>
        /// Multiple mode creates one database per archive in the output folder, each named after
        /// its archive: "C:\Out" with "D:\box\Inbox.mbox" gives "C:\Out\Inbox.nsf". A new session
        /// is opened for each archive.
        /// </summary>
        private void Create_NSF_From_MBox_Multiple()
        {
            try
            {
                this.DisplayMessageDetailsNSF(0);
                string CDir = AppDomain.CurrentDomain.BaseDirectory;
                NotesDatabase tdb;
                foreach (string str in arr_Selected_Folders_Updated)
                {
                    try
                    {
                        m_session = new NotesSession();
                        m_session.Initialize("");
                        tdb = m_session.GetDatabase("", CDir + "\\mail.nsf", true);
                        string filepath = this.OutputLocation + "\\" + Path.GetFileNameWithoutExtension(str) + ".nsf";
                        try
                        {
                            dbMail = tdb.CreateCopy("", filepath, 0);
                        }
                        catch
                        {
                            // If this also fails, the archive is skipped, so that its messages go
                            // into no earlier database.
                            dbMail = tdb.CreateCopy("", filepath.Replace(".nsf", "_copy.nsf"), 0);
                        }
                        
                        this.DisplayMessageDetailsMBOX("Processing..." + Path.GetFileName(str));
                        this.SaveMBoxIntoNSF(str);
                        m_session = null;
                        
                    }
                    catch (Exception ex)
                    {
                        // Failures are collected as one line per archive and shown together when
                        // the run finishes.
                        this.ErrorMessage += Path.GetFileName(str) + ": " + ex.Message + Environment.NewLine;
                    }
                }
                this.DisplayMessageDetailsNSF(-1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Splits one archive into messages and stores each one through SaveIntoNSF. It adds to tot
        /// and resets incrX for this archive. dbMail must already point at the target database.
        /// </summary>
        public void SaveMBoxIntoNSF(string MBoxfileName)
        {
            try
            {
                ArrayList Total = new ArrayList();
                string strFile = string.Empty;
                // When tot is still 0, this call takes the start branch and shows "Processing..."
                // instead of a count.
                DisplayMessageDetailsNSF(this.tot);
                try
                {
                    this.incrX = 1;
                    // SB is static and so shared by every instance. It is cleared so that text
                    // from the previous archive does not carry over.
                    SB.Clear();
                    // FileShare.ReadWrite lets the archive be opened while another process still
                    // has it open for writing.
                    using (FileStream fs = File.Open(MBoxfileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (BufferedStream bs = new BufferedStream(fs))
                    using (StreamReader sr = new StreamReader(bs))
                    {
                        string line;
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (incrX >= 10) break;
                            // A "From " line starts a new message, so the text collected so far
                            // moves to Total. On the first such line SB is empty, and nothing is
                            // moved.
                            if (line.StartsWith("From "))
                            {
                                if (SB.Length > 0)
                                {
                                    Total.Add(SB.ToString());
                                    SB.Clear();
                                }
                            }
                            // The line is appended after the move, so the "From " line begins the
                            // next message's text.
                            SB.AppendLine(line);
                            // Total holds at most one message at a time, which is why only
                            // Total[0] is written.
                            if (Total.Count > 0)
                            {
                                try
                                {
                                    // A GUID string is 36 characters, and with ".eml" the name is
                                    // 40 long. The deletes below use that length to recognise
                                    // these temp files.
                                    strFile = Program.SpecialFolder + "tempfilesMBox\\" + Guid.NewGuid() + ".eml";
                                    GenerateMyEML(Total[0].ToString(), strFile);
                                    SaveIntoNSF(MBoxfileName, strFile);
                                    Total.Clear();
                                    this.tot++;
                                    DisplayMessageDetailsNSF(this.tot);
                                    try
                                    {
                                        if (strFile.ToLower().EndsWith(".eml") && Path.GetFileName(strFile).Length == 40)
                                            File.Delete(strFile);
                                    }
                                    catch
                                    {
                                    }
                                    this.incrX++;
                                    // incrX starts at 1 and goes up after each stored message, so
                                    // the loop stops after nine messages, when it reaches 10.
                                    if (incrX >= 10) break;
                                }
                                catch
                                {
                                }
                            }
                        }
                        // The text left in SB when reading stops is stored as one more message.
                        // With a full cap, that is the tenth message of the archive.
                        Total.Add(SB.ToString());
                        strFile = Program.SpecialFolder + "tempfilesMBox\\" + Guid.NewGuid() + ".eml";
                        GenerateMyEML(Total[0].ToString(), strFile);
                        SaveIntoNSF(MBoxfileName, strFile);
                        Total.Clear();
                        this.tot++;
                        DisplayMessageDetailsNSF(this.tot);
                        try
                        {
                            if (strFile.ToLower().EndsWith(".eml") && Path.GetFileName(strFile).Length == 40)
                                File.Delete(strFile);
                        }
                        catch
                        {
                        }

                        // Sweeps out any 40-character .eml files still in the temp folder, such as
                        // those left when a delete above failed.
                        string[] TempFiles = System.IO.Directory.GetFiles(Program.SpecialFolder + "tempfilesMBox");
                        for (int incr = 0; incr < TempFiles.Length; incr++)
                        {
                            string filedelete = TempFiles[incr];
                            if (filedelete.ToLower().EndsWith(".eml") && Path.GetFileName(filedelete).Length == 40)
                                File.Delete(filedelete);
                        }
                        this.incrX++;
                        if (incrX >= 10) return;
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
        
        /// <summary>
        /// Holds the lines of the message being collected. It is static and so shared by every
        /// instance of the form.
        /// </summary>
        private static StringBuilder SB = new StringBuilder();

        /// <summary>
        /// Writes text with StreamWriter's default UTF-8 encoding and replaces any existing file.
        /// Errors are swallowed, so the caller goes on and SaveIntoNSF then tries to load the path
        /// anyway.
        /// </summary>
        public void GenerateMyEML(string text, string filename)
        {
            try
            {
                FileStream fs = new FileStream(filename, FileMode.Create);
                StreamWriter m_StreamWriter = new StreamWriter(fs);
                m_StreamWriter.Write(text);
                m_StreamWriter.Close();
                fs.Close();
            }
            catch
            {
            }
        }

        private delegate void _DisplayMessageDetailsNSF(int Index);
        /// <summary>
        /// Uses the same codes as DisplayMessageDetails. It also disables the Convert button at 0
        /// and re-enables it at -1, so only the end of a run frees the button.
        /// </summary>
        private void DisplayMessageDetailsNSF(int Index)
        {
            try
            {
                if (this.lblTotalMails.InvokeRequired)
                {
                    _DisplayMessageDetailsNSF myInvoker = new _DisplayMessageDetailsNSF(this.DisplayMessageDetailsNSF);
                    this.Invoke(myInvoker, new object[] { Index });
                }
                else
                {
                    if (Index == 0)
                    {
                        this.progressBar1.Visible = false;
                        this.progressBar2.Visible = true;
                        this.lblTotalMails.Visible = true;
                        this.lblTotalMails.Text = "Processing... please wait...";
                        this.btnConvertNow.Enabled = false;
                    }
                    else if (Index == -1)
                    {
                        this.progressBar1.Visible = true;
                        this.progressBar2.Visible = false;
                        // A non-empty ErrorMessage turns the finish into a failure notice listing
                        // what failed. The success notice states the 10-items-per-file cap that
                        // incrX enforces in SaveMBoxIntoNSF.
                        if (this.ErrorMessage != string.Empty)
                        {
                            this.lblTotalMails.Text = "NSF File not created.";
                            MessageBox.Show("NSF file(s) could not be created." + Environment.NewLine + this.ErrorMessage);
                        }
                        else
                        {
                            this.lblTotalMails.Text = "NSF File created.";
                            MessageBox.Show("NSF file(s) successfully created." + Environment.NewLine + "As you are using trial version, so maximum 10 items per file will get processed." + Environment.NewLine + "Click on buy to purchase the full version.");
                        }
                        this.btnConvertNow.Enabled = true;
                    }
                        
                    else if (Index == -2)
                    {
                        string mess = "Mails.nsf or names.nsf file already exists in the same location." + Environment.NewLine + "Please select some different output location";
                        this.progressBar1.Visible = true;
                        this.progressBar2.Visible = false;
                        this.lblTotalMails.Text = mess;
                    }
                    else
                    {
                        this.lblTotalMails.Text = Index.ToString() + " messages processed";
                    }
                }
            }
            catch
            {
            }
        }

        private delegate void _DisplayMessageDetailsMBOX(string mess);
        /// <summary>
        /// Shows which archive is being processed. It is marshalled onto the UI thread the same way
        /// as the other Display methods.
        /// </summary>
        private void DisplayMessageDetailsMBOX(string mess)
        {
            try
            {
                if (this.lblMBOX.InvokeRequired)
                {
                    _DisplayMessageDetailsMBOX myInvoker = new _DisplayMessageDetailsMBOX(this.DisplayMessageDetailsMBOX);
                    this.Invoke(myInvoker, new object[] { mess });
                }
                else
                {
                    this.lblMBOX.Text = mess;
                }
            }
            catch
            {
            }
        }       
      


    }
}
