/*
 * Holds process-wide static state for local 3D file work: the current user, a shared working
 * folder, and an in-memory copy of the checkout.xml register under the configuration path's
 * checkout~~ folder. The register is loaded lazily through EAPCheckOutXMLDoc and cached in a
 * static field. RemoveCheckOutItem and AllLocalCheckOutItems clear that cache first, so they
 * reread the file from disk. AddCheckOutItem removes any record with the drawing's ID before
 * appending a new Item and saving, so adding the same drawing twice leaves one record.
 * AllLocalCheckOutItems turns the register's items into EAPLocalCheckOutItem objects keyed by file
 * path.
 */
using System;
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.Common;
using System.Xml;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common.Interface;
using System.Diagnostics;
using System.IO;
namespace SYDATO.A5.EAP.Service.Implement
{
public class EAP3DSLDCommonController
{
    /// <summary>
    /// Built from the session's current user on first access and then reused for the rest of the
    /// process.
    /// </summary>
    private static EAPPersonEntity mCurSysUser = null;
    public static IEAPPersonEntity CurSysUser
    {
        get
        {
            if (null == mCurSysUser)
            {
                IGalvazoUserInfo user = EAPLibEngine.Instance.CurSession.CurUser;
                mCurSysUser = new EAPPersonEntity(user);
            }
            return mCurSysUser;
        }
    }


    public static string EAP3DSLDCommonPath
    {
        get
        {
            // Computed on each access, and the folder is created when missing, so callers can
            // write into it straight away.
            string eap3DPath = string.Format(@"{0}\checkout~~\3DSLDCommonPath", EAPLibEngine.Instance.CurSession.GetEAPConfigPath());
            if (!Directory.Exists(eap3DPath))
            {
                Directory.CreateDirectory(eap3DPath);
            }
            return eap3DPath;
        }
    }

    private static XmlDocument mEAPCheckOutXMLDoc = null;
    public static XmlDocument EAPCheckOutXMLDoc
    {
        get
        {
            if (mEAPCheckOutXMLDoc == null)
            {
                string checkOutfileName = string.Format(@"{0}\checkout~~\checkout.xml", EAPLibEngine.Instance.CurSession.GetEAPConfigPath());
                // When checkout.xml does not exist the cache stays null, and every caller below
                // treats null as an empty register.
                if (File.Exists(checkOutfileName))
                {
                    mEAPCheckOutXMLDoc = new XmlDocument();
                    // With no resolver, external DTDs or entities referenced by the file are not
                    // fetched while loading.
                    mEAPCheckOutXMLDoc.XmlResolver = null;
                    mEAPCheckOutXMLDoc.Load(checkOutfileName);
                }
            }
            return mEAPCheckOutXMLDoc;
        }
    }

    /// <summary>
    /// 图纸的检出目录: EAPConfigPath\checkout~~\文档ID, where 020's clean-up keeps the folders that checkout.xml lists.
    /// </summary>
    public static string CheckOutFolder(IEAPDrawingEntity drawing)
    {
        return Path.Combine(EAPLibEngine.Instance.CurSession.GetEAPConfigPath(), "checkout~~", drawing.ObjectID.ToString());
    }

    /// <summary>
    /// Records a check-out in checkout.xml (created when missing), as EAPLocalCheckOutItem reads it.
    /// </summary>
    public static void AddCheckOutItem(IEAPDrawingEntity drawing, int fileID)
    {
        // Runs first so that a repeated check-out replaces the earlier record; it also reloads the
        // cache from disk, leaving it null when no file exists yet.
        RemoveCheckOutItem(drawing);
        if (mEAPCheckOutXMLDoc == null)
        {
            mEAPCheckOutXMLDoc = new XmlDocument();
            // A new register needs the Checkout root element, because the SelectSingleNode call
            // below appends to it.
            mEAPCheckOutXMLDoc.AppendChild(mEAPCheckOutXMLDoc.CreateElement("Checkout"));
            Directory.CreateDirectory(Path.Combine(EAPLibEngine.Instance.CurSession.GetEAPConfigPath(), "checkout~~"));
        }
        XmlElement item = mEAPCheckOutXMLDoc.CreateElement("Item");
        item.SetAttribute("file_id", fileID.ToString());
        item.SetAttribute("doc_id", drawing.ObjectID.ToString());
        item.SetAttribute("docname", drawing.Name);
        item.SetAttribute("classname", ((EAPEntityBase)drawing).RawObject.ClassName);
        item.SetAttribute("filepath", drawing.CheckOutPath);
        // Written in a fixed yyyy-MM-dd HH:mm:ss form; EAPLocalCheckOutItem.Date parses it back.
        item.SetAttribute("date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        item.SetAttribute("username", EAPLibEngine.Instance.CurSession.CurUser.UserName);
        mEAPCheckOutXMLDoc.SelectSingleNode("Checkout").AppendChild(item);
        SaveCurCheckOutXMLDoc();
    }

    /// <summary>
    /// Drops the drawing's record from checkout.xml after its check-in or cancelled check-out.
    /// </summary>
    public static void RemoveCheckOutItem(IEAPDrawingEntity drawing)
    {
        // Clearing the cache makes the getter reload checkout.xml, so records written since the
        // last load are seen before removal.
        mEAPCheckOutXMLDoc = null;
        if (EAPCheckOutXMLDoc == null) return;
        // Matches every child of Checkout whose doc_id equals the drawing's ID, so duplicate
        // records for one document are all removed.
        foreach (XmlElement item in EAPCheckOutXMLDoc.SelectNodes("Checkout/*[@doc_id='" + drawing.ObjectID + "']"))
        {
            item.ParentNode.RemoveChild(item);
        }
        SaveCurCheckOutXMLDoc();
    }

    public static void SaveCurCheckOutXMLDoc()
    {
        // Does nothing when no register was loaded or created, so no empty file is written.
        if (EAPCheckOutXMLDoc != null)
        {
            string fileName = EAPLibEngine.Instance.CurSession.GetEAPConfigPath() + @"\checkout~~\checkout.xml";
            EAPCheckOutXMLDoc.Save(fileName);
        }
    }



    public static Dictionary<string, EAPLocalCheckOutItem> AllLocalCheckOutItems
    {
        get
        {

            Dictionary<string, EAPLocalCheckOutItem> localCheckList = new Dictionary<string, EAPLocalCheckOutItem>();
            try
            {
                // Forces a fresh read of checkout.xml on every call, so the result matches the
                // file on disk.
                mEAPCheckOutXMLDoc = null;
                if (EAPCheckOutXMLDoc != null)
                {
                    XmlNodeList xmlNodeList = null;

                    xmlNodeList = EAPCheckOutXMLDoc.SelectSingleNode("Checkout").ChildNodes;
                    if (xmlNodeList != null && xmlNodeList.Count > 0)
                    {
                        foreach (XmlNode xmlnode in xmlNodeList)
                        {
                            XmlElement ItemElement = (XmlElement)xmlnode;

                            EAPLocalCheckOutItem item = new EAPLocalCheckOutItem(ItemElement);
                            // Entries whose file is no longer on disk are skipped, and when two
                            // entries share a path the first one is kept.
                            if (File.Exists(item.FileFullPath) && !localCheckList.ContainsKey(item.FileFullPath))
                            {
                                if (!localCheckList.ContainsKey(item.FileFullPath))
                                {
                                    localCheckList.Add(item.FileFullPath, item);
                                }
                            }


                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.ToString());
                // Any failure while reading is rethrown as this general exception, with the
                // original written only to debug output. Examples are malformed XML, a missing
                // Checkout root, or a child node that is not an element.
                throw new Exception("文仓配置错误!请检查文仓服务器地址是否正确。");

            }
            return localCheckList;
        }
    }

}
}
