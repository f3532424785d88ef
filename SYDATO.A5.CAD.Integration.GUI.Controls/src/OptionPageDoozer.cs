/*
 * Builds option pages lazily from add-in tree codons: the doozer only wraps each codon in a
 * descriptor, and the descriptor creates the IOptionPage named by the codon's "class" property the
 * first time Page is read, then caches it. Title is parsed again from the codon's "title" property
 * on every read.
 */
using System.Collections;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// <![CDATA[创建所有AddIn都使用的标准选项页。]]>
    /// </summary>
    internal class OptionPageDoozer : IDoozer
    {
        /// <summary>
        /// <![CDATA[IDoozer接口。]]>
        /// </summary>
        public bool HandleConditions
        {
            // Returning false leaves the evaluation of codon conditions to the add-in tree.
            get { return false; }
        }

        /// <summary>
        /// <![CDATA[IDoozer接口。]]>
        /// </summary>
        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new OptionPageDescriptor(codon);
        }
    }

    /// <summary>
    /// <![CDATA[包含插入点数据的描述符。]]>
    /// </summary>
    internal class OptionPageDescriptor
    {
        private IOptionPage page;

        /// <summary>
        /// <![CDATA[派生对象所有的Codon。]]>
        /// </summary>
        private Codon Codon { get; set; }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="codon"></param>
        public OptionPageDescriptor(Codon codon)
        {
            Codon = codon;
        }

        /// <summary>
        /// <![CDATA[派生对象的附加项。]]>
        /// </summary>
        public IOptionPage Page
        {
            get
            {
                // If the created object is not an IOptionPage, the as cast yields null, so nothing
                // is cached and the next read tries to create it again.
                if (page == null)
                    page = Codon.AddIn.CreateObject(Codon.Properties["class"]) as IOptionPage;

                return page;
            }
        }

        /// <summary>
        /// <![CDATA[描述符的标题。]]>
        /// </summary>
        public string Title
        {
            get
            {
                return StringParser.Parse(Codon.Properties["title"]);
            }
        }
    }
}
