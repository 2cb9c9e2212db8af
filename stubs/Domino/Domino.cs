// Stand-in for the Notes client's COM library (Domino), which needs the Notes client on Windows.
// It has only the members that ConvertForm calls. A database is a readable XML file holding its
// documents, with their items and attachments, and its folders, with the documents filed in them.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Domino
{
    public enum EOL_TYPE { EOL_NONE }
    public enum MIME_ENCODING { ENC_IDENTITY_7BIT }
    public enum EMBED_TYPE { EMBED_ATTACHMENT }

    public class NotesSession
    {
        public void Initialize(string password)
        {
        }

        /// <summary>Opens the database file at path, creating an empty one if it is missing and createOnFail is set.</summary>
        public NotesDatabase GetDatabase(string server, string path, bool createOnFail)
        {
            if (createOnFail && !File.Exists(path))
                new XElement("database").Save(path);
            return new NotesDatabase(path, XElement.Load(path));
        }

        public NotesStream CreateStream()
        {
            return new NotesStream();
        }
    }

    public class NotesDatabase
    {
        private readonly string path;
        internal readonly XElement Root;

        internal NotesDatabase(string path, XElement root)
        {
            this.path = path;
            Root = root;
        }

        /// <summary>Makes a new database at path with this one's design and none of its documents. Throws if a file already stands there.</summary>
        public NotesDatabase CreateCopy(string server, string path, int maxSize)
        {
            if (File.Exists(path))
                throw new IOException("Database " + path + " already exists.");
            NotesDatabase copy = new NotesDatabase(path, new XElement(Root));
            copy.Root.Elements("document").Remove();
            copy.Root.Elements("folder").Elements().Remove();
            copy.Write();
            return copy;
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }

        internal void Write()
        {
            Root.Save(path);
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase db;
        private readonly XElement element = new XElement("document");

        internal NotesDocument(NotesDatabase db)
        {
            this.db = db;
        }

        private XElement NewItem(string name)
        {
            element.Elements("item").Where(i => (string)i.Attribute("name") == name).Remove();
            XElement item = new XElement("item", new XAttribute("name", name));
            element.Add(item);
            return item;
        }

        public void ReplaceItemValue(string name, object value)
        {
            NewItem(name).Value = Convert.ToString(value);
        }

        public NotesMIMEEntity CreateMIMEEntity(string name)
        {
            return new NotesMIMEEntity(NewItem(name));
        }

        public NotesRichTextItem CreateRichTextItem(string name)
        {
            return new NotesRichTextItem(NewItem(name));
        }

        /// <summary>Writes the document into its database's file.</summary>
        public bool Save(bool force, bool createResponse, bool markRead)
        {
            if (element.Parent == null)
            {
                element.SetAttributeValue("id", db.Root.Elements("document").Count() + 1);
                db.Root.Add(element);
            }
            db.Write();
            return true;
        }

        /// <summary>Files the saved document in the named folder, which is made if it is missing.</summary>
        public void PutInFolder(string name, bool createOnFail)
        {
            XElement folder = db.Root.Elements("folder").FirstOrDefault(f => (string)f.Attribute("name") == name);
            if (folder == null)
                db.Root.Add(folder = new XElement("folder", new XAttribute("name", name)));
            folder.Add(new XElement("entry", new XAttribute("document", element.Attribute("id").Value)));
            db.Write();
        }
    }

    public class NotesStream
    {
        internal readonly StringBuilder Text = new StringBuilder();

        public void WriteText(string text, EOL_TYPE eol)
        {
            Text.Append(text);
        }
    }

    public class NotesMIMEEntity
    {
        private readonly XElement item;

        internal NotesMIMEEntity(XElement item)
        {
            this.item = item;
        }

        public void SetContentFromText(NotesStream stream, string contentType, MIME_ENCODING encoding)
        {
            item.SetAttributeValue("type", contentType);
            item.Value = stream.Text.ToString();
        }
    }

    public class NotesRichTextItem
    {
        private readonly XElement item;

        internal NotesRichTextItem(XElement item)
        {
            this.item = item;
        }

        /// <summary>Reads the file now and embeds its content under its file name.</summary>
        public NotesEmbeddedObject EmbedObject(EMBED_TYPE type, string className, string source, string name)
        {
            string fileName = Path.GetFileName(source.Replace('\\', Path.DirectorySeparatorChar));
            item.Add(new XElement("attachment", new XAttribute("name", fileName), Convert.ToBase64String(File.ReadAllBytes(source))));
            return new NotesEmbeddedObject();
        }
    }

    public class NotesEmbeddedObject
    {
    }
}
