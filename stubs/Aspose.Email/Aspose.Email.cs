// Replacement for Aspose.Email, which needs a paid licence key: only the members that
// ConvertForm.SaveIntoNSF calls, with the MIME parsing handed to MimeKit.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;
using MimeKit.Text;

namespace Aspose.Email.Mail
{
    public class EmlLoadOptions
    {
    }

    public class MailMessage
    {
        internal MimeMessage Message { get; private set; }

        /// <summary>Parses the EML file at path; a leading mbox "From " line is allowed.</summary>
        public static MailMessage Load(string path, EmlLoadOptions options)
        {
            return new MailMessage { Message = MimeMessage.Load(path) };
        }
    }
}

namespace Aspose.Email.Outlook
{
    using Aspose.Email.Mail;

    public class MapiMessage
    {
        public string Subject { get; private set; }
        /// <summary>The HTML body or, for a plain-text message, its text converted to HTML.</summary>
        public string BodyHtml { get; private set; }
        public string DisplayTo { get; private set; }
        public string DisplayCc { get; private set; }
        public string DisplayBcc { get; private set; }
        public string SenderEmailAddress { get; private set; }
        public List<MapiAttachment> Attachments { get; private set; }

        public static MapiMessage FromMailMessage(MailMessage mail)
        {
            MimeMessage message = mail.Message;
            return new MapiMessage
            {
                Subject = message.Subject,
                BodyHtml = message.HtmlBody ?? new TextToHtml().Convert(message.TextBody ?? string.Empty),
                DisplayTo = Display(message.To),
                DisplayCc = Display(message.Cc),
                DisplayBcc = Display(message.Bcc),
                SenderEmailAddress = message.From.Mailboxes.Select(m => m.Address).FirstOrDefault(),
                Attachments = message.Attachments.OfType<MimePart>().Select(p => new MapiAttachment(p)).ToList()
            };
        }

        /// <summary>Each recipient by display name, or by address where it has none, joined by "; ".</summary>
        private static string Display(InternetAddressList list)
        {
            return string.Join("; ", list.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name));
        }
    }

    public class MapiAttachment
    {
        private readonly MimePart part;

        internal MapiAttachment(MimePart part)
        {
            this.part = part;
        }

        public string LongFileName
        {
            get { return part.FileName; }
        }

        /// <summary>Writes the attachment's decoded content to path.</summary>
        public void Save(string path)
        {
            using (FileStream stream = File.Create(path))
                part.Content.DecodeTo(stream);
        }
    }
}
