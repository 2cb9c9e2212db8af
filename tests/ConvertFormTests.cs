/*
 * End-to-end tests that start the converter through ExportScreen.Run with archive paths as
 * command-line arguments, drive the Export Screen's controls, and then read the XML database files
 * it writes. Archive builds the mbox input inside a per-test folder. Item and Folder read
 * documents and folder entries back out of a written database. xUnit makes a new instance for each
 * test, so every test gets its own folder, and Dispose removes it.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

public class ConvertFormTests : IDisposable
{
    const string HtmlMessage = "From alice@example.com Mon Jan  1 10:00:00 2024\n" +
        "From: Alice Smith <alice@example.com>\nTo: Bob <bob@example.com>, carol@example.com\n" +
        "Cc: Dan <dan@example.com>\nBcc: eve@example.com\nSubject: Hello\n" +
        "Content-Type: multipart/mixed; boundary=\"XYZ\"\n\n" +
        "--XYZ\nContent-Type: text/html\n\n<p>Hi <b>Bob</b></p>\n" +
        "--XYZ\nContent-Type: text/plain\nContent-Disposition: attachment; filename=\"notes.txt\"\n" +
        "Content-Transfer-Encoding: base64\n\nYXR0YWNoZWQgdGV4dA==\n--XYZ--\n\n";

    /// <summary>
    /// The folder is created when the field is initialised, so each test instance has a fresh,
    /// unique folder named from a GUID with its hyphens dropped.
    /// </summary>
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

    public void Dispose()
    {
        // The delete is recursive, so archives, subfolders and written databases all go with the
        // folder.
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// The message has no Content-Type, so it is read as plain text, and the stub turns its text
    /// into HTML; tests can therefore only check that the Body contains the text.
    /// </summary>
    static string PlainMessage(string subject)
    {
        return "From bob@example.com Mon Jan  1 11:00:00 2024\nFrom: bob@example.com\n" +
            "To: Alice Smith <alice@example.com>\nSubject: " + subject + "\n\nPlain reply\n\n";
    }

    /// <summary>
    /// The messages are written back to back into one mbox file; each ends in a blank line, so the
    /// next "From " line starts a new message.
    /// </summary>
    string Archive(string name, params string[] messages)
    {
        string path = Path.Combine(dir, name);
        // Creating the parent lets names with a subfolder, such as "old/inbox.mbox", be used.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, string.Concat(messages));
        return path;
    }

    static string Item(XElement document, string name)
    {
        // Single throws if the item is missing or repeated; NotesDocument replaces any earlier
        // item of the same name, so each name should occur once.
        return document.Elements("item").Single(i => (string)i.Attribute("name") == name).Value;
    }

    /// <summary>The subjects of the documents filed in the named folder, in filing order.</summary>
    static string[] Folder(string database, string name)
    {
        XElement db = XElement.Load(database);
        // Each entry's document attribute is matched against the id attribute of a document, and
        // that document's Subject is read.
        return db.Elements("folder").Single(f => (string)f.Attribute("name") == name).Elements("entry")
            .Select(e => Item(db.Elements("document").Single(d => (string)d.Attribute("id") == (string)e.Attribute("document")), "Subject"))
            .ToArray();
    }

    [Fact]
    public void Start_OpensTheExportScreenOnTheCommandLineArchives()
    {
        ExportScreen.Run(new[] { "b.mbox", "a.mbox" }, screen =>
        {
            // The arguments keep their command-line order, and multiple mode is the mode selected
            // at start.
            Assert.Equal(new[] { "b.mbox", "a.mbox" }, screen.Form.arr_Selected_Folders_Updated);
            Assert.True(screen.Get<RadioButton>("rdMultiple").Checked);
            Assert.NotNull(screen.Get<Button>("btnBrowse").Image);
            Assert.NotNull(screen.Get<Button>("btnConvertNow").Image);
            Assert.NotNull(screen.Form.Icon);
        });
    }

    [Fact]
    public void Browse_PicksTheOutputLocationInTheDialogOfTheChosenMode()
    {
        string file = Path.Combine(dir, "out.nsf");
        ExportScreen.Run(new string[0], screen =>
        {
            screen.Get<RadioButton>("rdSingle").PerformClick();
            // Cancelling the dialog must leave both the text box and the form's OutputLocation
            // field empty.
            screen.Cancel = true;
            screen.Browse(file);
            Assert.Equal("", screen.Get<TextBox>("txtOutput").Text);
            Assert.Equal("", screen.Field("OutputLocation"));
            screen.Cancel = false;
            screen.Browse(file);
            Assert.Equal(file, screen.Get<TextBox>("txtOutput").Text);
            Assert.Equal(file, screen.Field("OutputLocation"));
            screen.Get<RadioButton>("rdMultiple").PerformClick();
            screen.Browse(dir);
            Assert.Equal(dir, screen.Get<TextBox>("txtOutput").Text);
            Assert.Equal(dir, screen.Field("OutputLocation"));
        });
    }

    [Fact]
    public void ConvertNow_RefusesAMissingOrWrongOutputLocation()
    {
        string archive = Archive("inbox.mbox", HtmlMessage);
        string folderWithExtension = Directory.CreateDirectory(Path.Combine(dir, "out.d")).FullName;
        ExportScreen screen = ExportScreen.Run(new[] { archive }, s =>
        {
            // The three attempts cover no location, a file without the .nsf extension in single
            // mode, and a folder whose name has an extension in multiple mode.
            s.Convert();
            s.Get<RadioButton>("rdSingle").PerformClick();
            s.Browse(Path.Combine(dir, "out.txt"));
            s.Convert();
            s.Get<RadioButton>("rdMultiple").PerformClick();
            s.Browse(folderWithExtension);
            s.Convert();
            Assert.True(s.Get<Button>("btnConvertNow").Enabled);
            Assert.Equal("", s.Get<TextBox>("lblTotalMails").Text);
        });
        Assert.Equal(new[] { "Please select output location.", "Please select correct output location.", "Please select correct output location." }, screen.Messages);
        // Only the archive is left in the folder, so none of the refused attempts wrote a
        // database.
        Assert.Equal(new[] { archive }, Directory.GetFiles(dir));
        Assert.Empty(Directory.GetFileSystemEntries(folderWithExtension));
    }

    [Fact]
    public void SingleMode_ConvertsEveryArchiveIntoOneDatabase()
    {
        string output = Path.Combine(dir, "out.nsf");
        string[] archives = { Archive("inbox.mbox", HtmlMessage, PlainMessage("Re: Hello")), Archive("sent.mbox", PlainMessage("Sent note")) };
        // Another program holds sent.mbox open for writing.
        using (File.Open(archives[1], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
            ExportScreen.Run(archives, s =>
            {
                s.Get<RadioButton>("rdSingle").PerformClick();
                s.Browse(output);
                s.Convert();
            });
        // Each archive's file name becomes the name of the folder its messages are filed in.
        // Documents are numbered in the order they are saved.
        Assert.Equal(new[] { "Hello", "Re: Hello" }, Folder(output, "inbox.mbox"));
        Assert.Equal(new[] { "Sent note" }, Folder(output, "sent.mbox"));
        XElement[] documents = XElement.Load(output).Elements("document").ToArray();
        // inbox.mbox comes first in the archive list, so its two messages are the first two
        // documents.
        XElement hello = documents[0], reply = documents[1];
        Assert.Equal("Memo", Item(hello, "Form"));
        Assert.Equal("Bob; carol@example.com", Item(hello, "SendTo"));
        Assert.Equal("Dan", Item(hello, "CopyTo"));
        Assert.Equal("eve@example.com", Item(hello, "BlindCopyTo"));
        Assert.Equal("alice@example.com", Item(hello, "From"));
        Assert.Equal("<p>Hi <b>Bob</b></p>", Item(hello, "Body"));
        XElement attachment = hello.Descendants("attachment").Single();
        Assert.Equal("notes.txt", (string)attachment.Attribute("name"));
        Assert.Equal("attached text", Encoding.UTF8.GetString(Convert.FromBase64String(attachment.Value)));
        Assert.Equal("Alice Smith", Item(reply, "SendTo"));
        Assert.Contains("<body>Plain reply", Item(reply, "Body"));
        Assert.Empty(reply.Descendants("attachment"));
    }

    [Fact]
    public void MultipleMode_WritesOneDatabasePerArchive_AndACopyNameOnAClash()
    {
        string output = Directory.CreateDirectory(Path.Combine(dir, "out")).FullName;
        string[] archives = { Archive("inbox.mbox", HtmlMessage, PlainMessage("Re: Hello")), Archive("sent.mbox", PlainMessage("Sent note")), Archive("old/inbox.mbox", PlainMessage("Old note")), Archive("new/inbox.mbox", PlainMessage("New note")) };
        ExportScreen.Run(archives, s =>
        {
            s.Browse(output);
            s.Convert();
        });
        Assert.Equal(new[] { "Hello", "Re: Hello" }, Folder(Path.Combine(output, "inbox.nsf"), "inbox.mbox"));
        Assert.Equal(new[] { "Sent note" }, Folder(Path.Combine(output, "sent.nsf"), "sent.mbox"));
        // old/inbox.mbox would also map to inbox.nsf, so it gets the _copy name. new/inbox.mbox
        // maps to inbox as well, but its result is not asserted here.
        Assert.Equal(new[] { "Old note" }, Folder(Path.Combine(output, "inbox_copy.nsf"), "inbox.mbox"));
    }

    [Fact]
    public void SingleMode_UsesTheCopyNameWhenTheOutputExists()
    {
        string output = Path.Combine(dir, "out.nsf");
        File.WriteAllText(output, "kept");
        ExportScreen screen = ExportScreen.Run(new[] { Archive("inbox.mbox", PlainMessage("Note")) }, s =>
        {
            s.Get<RadioButton>("rdSingle").PerformClick();
            s.Browse(output);
            s.Convert();
            // Both names are taken now: the second run stops and says so.
            s.Convert();
            Assert.True(s.Get<Button>("btnConvertNow").Enabled);
        });
        // The existing file is left untouched, and the converted data goes to out_copy.nsf.
        Assert.Equal("kept", File.ReadAllText(output));
        Assert.Equal(new[] { "Note" }, Folder(Path.Combine(dir, "out_copy.nsf"), "inbox.mbox"));
        // The first run used out_copy.nsf, so the second run finds both names taken and reports a
        // failure.
        Assert.StartsWith("NSF file(s) could not be created.", screen.Messages.Last());
    }

    [Fact]
    public void ConvertNow_ShowsProgress_AndStopsAtTheTrialLimitOfTenItems()
    {
        string archive = Archive("big.mbox", Enumerable.Range(1, 12).Select(n => PlainMessage("Note " + n)).ToArray());
        var progress = new System.Collections.Generic.List<string>();
        ExportScreen screen = ExportScreen.Run(new[] { archive }, s =>
        {
            s.Browse(dir);
            // The handlers are attached after Browse, so they record only what Convert Now
            // changes.
            s.Get<TextBox>("lblTotalMails").TextChanged += (o, e) => progress.Add(s.Get<TextBox>("lblTotalMails").Text);
            s.Get<Button>("btnConvertNow").EnabledChanged += (o, e) => progress.Add("Convert Now enabled: " + s.Get<Button>("btnConvertNow").Enabled);
            s.Get<ProgressBar>("progressBar2").VisibleChanged += (o, e) => progress.Add("marquee: " + s.Get<ProgressBar>("progressBar2").Visible);
            s.Convert();
            Assert.Equal("Processing...big.mbox", s.Get<TextBox>("lblMBOX").Text);
        });
        // Expected order: the marquee appears, the status text is set, and the button is disabled.
        // Then the count rises once per message, stopping at 10 of the 12 messages. Last, the
        // marquee hides, the status changes, and the button is enabled again.
        Assert.Equal(new[] { "marquee: True", "Processing... please wait...", "Convert Now enabled: False" }
            .Concat(Enumerable.Range(1, 10).Select(n => n + " messages processed"))
            .Concat(new[] { "marquee: False", "NSF File created.", "Convert Now enabled: True" }), progress);
        Assert.StartsWith("NSF file(s) successfully created.", screen.Messages.Single());
        Assert.Equal(10, Folder(Path.Combine(dir, "big.nsf"), "big.mbox").Length);
    }
}
