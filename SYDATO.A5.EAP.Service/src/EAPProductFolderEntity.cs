/*
 * Represents a product classification folder held in the session object store, forming a tree
 * through the ParentProductClass relation and collecting products through
 * ProductClassForProductBase associations. Root folders are found from a newly created
 * ProductClassification object, Children walks that relation downward and Parent looks up the
 * first associated parent. Properties read and write named fields of the raw object directly.
 * LinkProduct and LinkSubProductFolder add links from this folder to the given object, and both
 * unlink methods share UnLink, which deletes the link between this folder and the object and
 * reports any failure as false.
 */
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Common;
namespace SYDATO.A5.EAP.Service
{
    internal class EAPProductFolderEntity : EAPEntityBase<IEAPEntityBaseEvent>,IEAPProductFolderEntity
    {
        /// <summary>
        /// Builds a fresh ProductClassification object and returns its direct children under
        /// "ParentProductClass" as root folders. A null child collection yields an empty array,
        /// never null.
        /// </summary>
        internal static EAPProductFolderEntity[] GetAllRootProductFolders()
        {
            List<EAPProductFolderEntity> folders = new List<EAPProductFolderEntity>();
            // Starting from a new ProductClassification object rather than an existing folder
            // makes its direct children under the relation serve as the roots.
            IGalvazoObject productClassification = EAPLibEngine.Instance.CurSession.ObjectStore.NewObject("ProductClassification") as IGalvazoObject;
            IGalvazoReadOnlyCollection<IGalvazoObject> children =productClassification.RetrieveDirectChildren("ParentProductClass");
            if (null == children) return folders.ToArray();
            foreach (IGalvazoObject child in children)
            {
                // Each child is wrapped by the same factory call that Children and Parent use, so
                // all three return folder entities built the same way.
                folders.Add(EAPEntityFactory<EAPProductFolderEntity>.GetEntity(child)); 
            }
            return folders.ToArray();
        }
        public EAPProductFolderEntity()
            : base()
        {
        }
        public override short ClassID
        {
            get { return 1013; }
        }
        public string IdentityNo
        {
            // IdentityNo is stored in the ClassificationNo field rather than a field of its own
            // name; Name and Description use the lower-case name and description fields.
            get { return RawObject.GetValueAsString("ClassificationNo"); }
            set { RawObject.SetValue("ClassificationNo", value); }
        }
        public string Name
        {
            get
            {
                return RawObject.GetValueAsString("name");
        }
            set { RawObject.SetValue("name", value); }
        }
        public string Description
        {
            get
            {
                return RawObject.GetValueAsString("description");
            }
            set { RawObject.SetValue("description", value); }
        }

        public IEAPProductFolderEntity[] Children
        {
            get
            {
                IGalvazoReadOnlyCollection<IGalvazoObject> productChildren = (RawObject as IGalvazoObject).RetrieveDirectChildren("ParentProductClass");
                // Unlike the root lookup, a null collection is not checked here, so this getter
                // relies on RetrieveDirectChildren returning a collection.
                IEAPProductFolderEntity[] folders = new IEAPProductFolderEntity[productChildren.Count];
                int i = 0; ;
                // The index advances alongside the foreach, so each child fills the slot of its
                // enumeration position and the array, sized from Count, ends fully filled.
                foreach (IGalvazoObject productChild in productChildren)
                {
                    folders[i] = EAPEntityFactory<EAPProductFolderEntity>.GetEntity(productChild);
                    i++;
                }
                return folders;
            }
        }

        public IEAPProductEntity[] RelatedProducts
        {
            get
            {
                // The filter string keeps only associations whose role B class is Product, so
                // other classes linked through ProductClassForProductBase are left out.
                IGalvazoReadOnlyCollection<IGalvazoObject> Products = (RawObject as IGalvazoObject).RetrieveAssociatedObjects("ProductClassForProductBase", "@ROLEB_CLASS_NAME = Product");           
                // The array is created as EAPProductEntity[] but typed as the interface; every
                // element is filled from the factory, so its length matches the "Product"
                // associations found.
                IEAPProductEntity[] products = new EAPProductEntity[Products.Count];
                int i = 0; ;
                foreach (IGalvazoObject eProduct in Products)
                {
                    products[i] = EAPEntityFactory<EAPProductEntity>.GetEntity(eProduct);
                    i++;
                }
                return products;
            }
        }

        public IEAPProductFolderEntity Parent
        {
            get
            {
                IGalvazoReadOnlyCollection<IGalvazoObject> ParentFolders = (RawObject as IGalvazoObject).RetrieveAssociatedObjects("ParentProductClass", null);
                // Only the first associated parent is returned; a folder with no parent
                // association gives null, which marks it as a root.
                if (null != ParentFolders && ParentFolders.Count > 0)
                {
                    foreach (IGalvazoObject ParentFolder in ParentFolders)
                    {
                        return EAPEntityFactory<EAPProductFolderEntity>.GetEntity(ParentFolder);
                    }
                }
                return null;
            }
        }

        public bool LinkProduct(IEAPProductEntity RelationProduct)
        {
            // An empty property list is passed, so the link carries no attribute values; the link
            // kind comes from the fixed number in the call, which differs from the one
            // LinkSubProductFolder passes.
            List<IGalvazoObjectProperty> properties = new List<IGalvazoObjectProperty>();
            (RawObject as IGalvazoObject).LinkToRoleBObject((short)1061, ((RelationProduct as EAPProductEntity).RawObject as IGalvazoObject), properties);
            // True is returned whenever the call completes; a failing link call would surface as
            // an exception, not as false.
            return true;
        }

        public bool LinkSubProductFolder(IEAPProductFolderEntity SubProductFolder)
        {
            List<IGalvazoObjectProperty> properties = new List<IGalvazoObjectProperty>();
            (RawObject as IGalvazoObject).LinkToRoleBObject((short)1060, ((EAPProductFolderEntity)SubProductFolder).RawObject as IGalvazoObject, properties);
            return true;
        }

        public bool UnLinkProduct(IEAPProductEntity RelationProduct)
        {
            // UnLink finds the link only by its two ends, so it does not check which of the two
            // link kinds it deletes.
            return UnLink(((EAPProductEntity)RelationProduct).RawObject as IGalvazoObject);
        }

        public bool UnLinkSubProductFolder(IEAPProductFolderEntity SubProductFolder)
        {
            return UnLink(((EAPProductFolderEntity)SubProductFolder).RawObject as IGalvazoObject);
        }

        /// <summary>
        /// Deletes the link LinkProduct or LinkSubProductFolder made; the linked object stays.
        /// </summary>
        private bool UnLink(IGalvazoObject child)
        {
            try
            {
                // Any exception thrown while retrieving or deleting the link is caught and becomes
                // false, so callers must check the result.
                EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveLink(RawObject as IGalvazoObject, child).Delete();
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// FillDefaults, Retrieve and Refresh only defer to the base entity and add no
        /// folder-specific steps.
        /// </summary>
        public override void FillDefaults()
        {
            base.FillDefaults();
        }

        public override void Retrieve()
        {
            base.Retrieve();
        }

        public override void Refresh()
        {
            base.Refresh();
        }
    }
}
