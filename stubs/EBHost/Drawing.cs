// Stand-in for the EB CAD program (see Program.cs): a drawing and the database objects the add-on
// reads and writes through SYDATO.EB.Interop (paper, title block, frame, BOM table). A drawing is a
// plain XML file: <EBDrawing version="save type"> with <Title> and <Frame> attributes
// (<Att Tag Value/>) and an optional <Bom> (<Header/>s and <Row>s of <Cell/>s).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using SYDATO.EB.Interop;

namespace SYDATO.Stubs.EBHost
{
    class Drawing : ICxDocument, ICxDbDraft, ICxDbPaper, ICxDbDictionary
    {
        public const string TemplateId = "ID_DFT_TMPL";
        public static readonly string[] BomHeaders = { "序号", "代号", "名称", "数量", "材料", "备注" };

        public readonly List<KeyValuePair<string, string>> Title = new List<KeyValuePair<string, string>>();
        public readonly List<KeyValuePair<string, string>> Frame = new List<KeyValuePair<string, string>>();
        public List<string> Headers;                      // null: the drawing has no BOM table
        public readonly List<List<string>> Rows = new List<List<string>>();
        public string Path;                               // null until saved
        public string Name;
        public int Version = 16;
        public string TemplateID = TemplateId;
        private readonly Host host;

        public Drawing(Host host, string name)
        {
            this.host = host;
            Name = name;
            foreach (var tag in new[] { "图纸名称", "图纸编号", "材料名称", "设计人员", "设计日期" })
                Title.Add(new KeyValuePair<string, string>(tag, ""));
            Frame.Add(new KeyValuePair<string, string>("图幅", "A3"));
            Frame.Add(new KeyValuePair<string, string>("比例", "1:1"));
        }

        public static Drawing Load(Host host, string file, string name)
        {
            var d = new Drawing(host, name);
            var x = new XmlDocument();
            x.Load(file);
            var root = x.DocumentElement;
            d.Version = int.Parse(root.GetAttribute("version"));
            Read(root.SelectNodes("Title/Att"), d.Title);
            Read(root.SelectNodes("Frame/Att"), d.Frame);
            var bom = root.SelectSingleNode("Bom");
            if (bom != null)
            {
                d.Headers = bom.SelectNodes("Header").Cast<XmlNode>().Select(n => n.InnerText).ToList();
                foreach (XmlNode row in bom.SelectNodes("Row"))
                    d.Rows.Add(row.SelectNodes("Cell").Cast<XmlNode>().Select(n => n.InnerText).ToList());
            }
            return d;
        }

        private static void Read(XmlNodeList atts, List<KeyValuePair<string, string>> into)
        {
            into.Clear();
            foreach (XmlElement a in atts)
                into.Add(new KeyValuePair<string, string>(a.GetAttribute("Tag"), a.GetAttribute("Value")));
        }

        public void Save(string file, int version)
        {
            var x = new XmlDocument();
            var root = x.AppendChild(x.CreateElement("EBDrawing")) as XmlElement;
            root.SetAttribute("version", version.ToString());
            Write(root.AppendChild(x.CreateElement("Title")), Title);
            Write(root.AppendChild(x.CreateElement("Frame")), Frame);
            if (Headers != null)
            {
                var bom = root.AppendChild(x.CreateElement("Bom"));
                foreach (var h in Headers) bom.AppendChild(x.CreateElement("Header")).InnerText = h;
                foreach (var r in Rows)
                {
                    var row = bom.AppendChild(x.CreateElement("Row"));
                    foreach (var c in r) row.AppendChild(x.CreateElement("Cell")).InnerText = c;
                }
            }
            var dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(file));
            Directory.CreateDirectory(dir);
            x.Save(file);
            Path = file;
            Version = version;
            ModifyFlag = false;
        }

        private static void Write(XmlNode into, List<KeyValuePair<string, string>> atts)
        {
            foreach (var kv in atts)
            {
                var a = into.AppendChild(into.OwnerDocument.CreateElement("Att")) as XmlElement;
                a.SetAttribute("Tag", kv.Key);
                a.SetAttribute("Value", kv.Value);
            }
        }

        /// <summary>The host's own command "insert an empty row" (CX_DFT_charukonghang): makes the
        /// BOM table when the drawing has none.</summary>
        public void InsertEmptyBomRow()
        {
            if (Headers == null) Headers = BomHeaders.ToList();
            Rows.Add(Headers.Select(h => "").ToList());
            ModifyFlag = true;
        }

        // ICxDocument
        public ICxTemplate GetTemplate() { return new Template(TemplateID); }
        public ICxDataBase GetDataBase() { return this; }
        public ICxSession GetSession() { return host.Session; }
        public string GetPathName() { return Path; }
        /// <summary>A saved drawing's title is its full path, written the Windows way as the real host does.</summary>
        public string TitleName { get { return Path == null ? Name : Path.Replace('/', '\\'); } set { Name = value; } }
        public bool IsReadOnly { get; set; }
        public bool IsNew { get { return Path == null; } set { } }
        public int GetOpenedFileVersion() { return Version; }

        // ICxDataBase, ICxDbDraft, ICxDbPaper, ICxDbDictionary
        public bool ModifyFlag { get; set; }
        void ICxDbDraft._VtblGap1_2() { }                // ModifyFlag's two slots in the program's vtable
        public ICxDbPaper GetCurPaper() { return this; }
        public ICxBomTable GetBomTable() { return Headers == null ? null : new BomTable(this); }
        public ICxDbDictionary GetDictionary() { return this; }
        public ICxDbDictItem GetItem(string name) { return name == "PaperInfo" ? new PaperInfo(this) : null; }
    }

    class Template : ICxTemplate
    {
        public Template(string id) { TemplateID = id; }
        public string TemplateID { get; private set; }
    }

    /// <summary>The paper's title block and frame; values set here reach the drawing on WriteAttListToEntity.</summary>
    class PaperInfo : ICxDbDictItem, ICxPaperInfo
    {
        private readonly Drawing drawing;
        private readonly List<KeyValuePair<string, string>> title, frame;

        public PaperInfo(Drawing drawing)
        {
            this.drawing = drawing;
            title = drawing.Title.ToList();
            frame = drawing.Frame.ToList();
        }

        public string Name { get { return "PaperInfo"; } set { } }
        public object ReltnCurFrame { get { return new Block(frame); } set { } }
        public object ReltnCurTitle { get { return new Block(title); } set { } }
        public void SetAttListValOfCurFrame(string tag, string value) { Set(frame, tag, value); }
        public void SetAttListValOfCurTitle(string tag, string value) { Set(title, tag, value); }

        private static void Set(List<KeyValuePair<string, string>> atts, string tag, string value)
        {
            int i = atts.FindIndex(kv => kv.Key == tag);
            if (i >= 0) atts[i] = new KeyValuePair<string, string>(tag, value);
        }

        public void WriteAttListToEntity()
        {
            drawing.Title.Clear(); drawing.Title.AddRange(title);
            drawing.Frame.Clear(); drawing.Frame.AddRange(frame);
            drawing.ModifyFlag = true;
        }
    }

    class Block : ICxDbBlkReference, ICxDbObjColl
    {
        private readonly List<KeyValuePair<string, string>> atts;
        public Block(List<KeyValuePair<string, string>> atts) { this.atts = atts; }
        public ICxDbObjColl GetAttributes() { return this; }
        public long GetHeadPosition() { return atts.Count > 0 ? 1 : 0; }
        public ICxDbObject GetNext(ref long pos)
        {
            var a = new Attribute(atts[(int)pos - 1]);
            pos = pos < atts.Count ? pos + 1 : 0;
            return a;
        }
    }

    class Attribute : ICxDbObject, ICxAttribute
    {
        private readonly KeyValuePair<string, string> att;
        public Attribute(KeyValuePair<string, string> att) { this.att = att; }
        public string GetTag() { return att.Key; }
        public string GetValue() { return att.Value; }
    }

    /// <summary>The drawing's BOM table; Generate redraws it after its rows changed.</summary>
    class BomTable : ICxBomTable, ICxDbEntity, ICxDataTable
    {
        private readonly Drawing drawing;

        public BomTable(Drawing drawing) { this.drawing = drawing; }

        public ICxDataTable ReltnDataTable { get { return this; } set { } }

        public void Generate() { drawing.ModifyFlag = true; }

        public void AddItem(ICxDataItem item)
        {
            var cells = new List<string>();
            for (ulong i = 0; i < (ulong)drawing.Headers.Count; i++) cells.Add(item.GetContentAt(i));
            drawing.Rows.Add(cells);
        }

        public void RemoveItemByIndex(ulong index, bool decGreaterPartno, bool hideObj, out long deleted)
        {
            drawing.Rows.RemoveAt((int)index);
            deleted = (long)index;
        }

        public ulong GetItemCount() { return (ulong)drawing.Rows.Count; }
        public ICxDataItem GetItemAt(ulong pos) { return new DataItem(drawing.Rows[(int)pos]); }
        public void GetHeaderAt(ulong pos, out string name, out ulong id) { name = drawing.Headers[(int)pos]; id = pos; }
        public ulong GetHeaderSize() { return (ulong)drawing.Headers.Count; }
    }

    /// <summary>A BOM row; also what the host's row class (CLSID 58C6BDFA-...) creates.</summary>
    class DataItem : ICxDataItem
    {
        public readonly List<string> Cells;
        public DataItem() : this(new List<string>()) { }
        public DataItem(List<string> cells) { Cells = cells; }
        public string GetContentAt(ulong pos) { return (int)pos < Cells.Count ? Cells[(int)pos] : ""; }
        public void SetContentAt(ulong pos, string value) { ResetSize(Math.Max(pos + 1, (ulong)Cells.Count)); Cells[(int)pos] = value; }
        public void ResetSize(ulong size) { while ((ulong)Cells.Count < size) Cells.Add(""); }
    }
}
