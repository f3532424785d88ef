/*
 * Wraps calls into the COM library behind extension methods. GetSearchTree returns the first
 * composite link tree typed FOR_QUERY across all domains, and GetNodeBy looks up a class node in
 * such a tree. The ToXMLNode overloads turn an object graph into nested XML: a graph node holds
 * its contained object or link, and a link holds its two end objects. Print wraps that XML in a
 * root element, saves it and opens the file. COM arrays arrive as untyped objects and are cast to
 * object[] before iterating.
 */
using System.Diagnostics;
using System.Xml;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement;
using SYDATO.A5.EAP.CommonLibrary.Session;
using Interop.EAPLib;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
	//把对C++ COM库的调用集中到这里。
	public static class QueryExtension
	{
		/// <summary>
		/// Returns the first element of the find_node result that is a CxMetaCompositeLinkTreeNode,
		/// or null when the tree is null, the result is not an object[], or no element matches.
		/// </summary>
		public static CxMetaCompositeLinkTreeNode GetNodeBy(this CxMetaCompositeLinkTree tree, string className, bool includeChild)        
		{	
			if(tree == null) return null;
			object p = tree.find_node(className,includeChild);
			if(p == null) return null;
			
			var nodes = p as object[];
			if(nodes == null) return null;
			
			foreach(var n in nodes)
			{
			   var result = n as CxMetaCompositeLinkTreeNode;
			   if(result == null)
			   {
			   	  continue;
			   }
			   return result;
			}
			
			return null;           
		}		

     	/// <summary>
     	/// Domains are scanned in AllDomains order and links in array order, so when several query
     	/// trees exist only the first one found is returned; null if there are none.
     	/// </summary>
     	public static CxMetaCompositeLinkTree GetSearchTree(this IGalvazoSession session)
        {
			foreach(var d in session.MetaInfo.AllDomains)
			{
			   var domain = d as GalvazoDomain;
			   var treeNodes = domain.mMetaDomain.all_self_tree_composite_links;
			   if(treeNodes == null)
			   {
					continue;
			   }

			   var nodes = treeNodes as object[];
				if(nodes == null)
				{
					continue;			
				}
				
				foreach(var n in nodes)
				{
				   var result = n as CxMetaCompositeLinkTree;
				   
				   if(result == null || result.type != METACOMPOSITETREETYPE.FOR_QUERY)
				   {
				   	  continue;
				   }
				   
				   return result;
				}
			}
			
			return null;         	
        }		

		/// <summary>
		/// Any failure while building, saving or opening the file is swallowed, so the caller gets
		/// no signal. The XML is written to the given path, and that path is then passed to
		/// Process.Start.
		/// </summary>
		public  static void Print(this CxOtlObjectGraphNode node, string fiepath)
		 {
		 	try
		 	{
				var temp = fiepath;
				var doc = new XmlDocument();
				var nodeA = doc.CreateElement("CxOtlObjectGraphNode");
				nodeA.AppendChild(ToXMLNode(node, doc));
				
				doc.AppendChild(nodeA);
				
				doc.Save(temp);
				
				Process.Start(temp);		 	
		 	}
		 	catch
		 	{}
		 }
		 
         public static XmlElement ToXMLNode(this ICxOtlObject entity, XmlDocument document)
		{	
            // Objects with no session counterpart yield null, and callers skip a null result
            // rather than append it.
            IGalvazoObjectBase galvazoObject = SessionGlobal.GetGalvazoObject(entity);
			if (galvazoObject == null)
			{
				return null;
			}
			XmlElement xmlElement = document.CreateElement("Entity");
			xmlElement.SetAttribute("Class", galvazoObject.ClassName);
			xmlElement.SetAttribute("ObjectID", galvazoObject.ObjectId.ToString());
			xmlElement.SetAttribute("Name", galvazoObject.Name);
			return xmlElement;
		}

		public static XmlElement ToXMLNode(this ICxOtlLink link, XmlDocument document)
		{
			IGalvazoObjectBase galvazoObject = SessionGlobal.GetGalvazoObject(link as ICxOtlObject);
			if (galvazoObject == null)
			{
				return null;
			}
			XmlElement xmlElement = document.CreateElement("Link");
			xmlElement.SetAttribute("Class", galvazoObject.ClassName);
			xmlElement.SetAttribute("ObjectID", galvazoObject.ObjectId.ToString());
			// Each end is written as an Entity child, so a Link element holds up to two entities.
			var endA = ToXMLNode(link.nodeA as ICxOtlObject, document);
			if (endA != null)
				xmlElement.AppendChild(endA);
			var endB = ToXMLNode(link.nodeB as ICxOtlObject, document);
			if (endB != null)
				xmlElement.AppendChild(endB);
			return xmlElement;
		}     

		 public static XmlElement ToXMLNode(this CxOtlObjectGraphNode node, XmlDocument document)
		 {
		 	try
		 	{

	    		var ele = document.CreateElement("Node");

				if (node.contained_object != null)
				{
		    		var child = node.contained_object.ToXMLNode(document);
					if (child != null)
						ele.AppendChild(child);
				}
				if (node.contained_link != null)
				{
		    		var child = node.contained_link.ToXMLNode(document);
					if (child != null)
						ele.AppendChild(child);
				}

				var nexts = node.next_nodes;
				
				if (nexts != null)
				{
					var nextNodes = nexts as object[];
					if(nextNodes != null)
					{
			    		// Follower nodes go under one extra Node wrapper, each becoming its own
			    		// Node inside it. For example, two next nodes give Node > Node > (Node,
			    		// Node).
			    		var child = document.CreateElement("Node");
						ele.AppendChild(child);					
						
					   foreach(var n in nextNodes)
						{
						   var n1 = n as CxOtlObjectGraphNode;
						   if(n1 == null)
						   {
						   	  continue;
						   }
						   var nextElement = ToXMLNode(n1, document);
						   if (nextElement != null)
						   	  child.AppendChild(nextElement);
						}					
					}
				}			 
				
				return ele;  
		 	}
		 	catch
		 	{
		 		// An exception here drops this whole subtree, including its followers, because the
		 		// caller skips a null child.
		 		return null;
		 	} 
				
         		
    	}	

         
        /// <summary>
        /// Returns null instead of throwing if the GalvazoObjectNode constructor fails.
        /// </summary>
        public static IGalvazoObjectNode ToNode(this CxOtlObjectGraphNode node)
		 {
		 	try
		 	{
				var o = new GalvazoObjectNode(node);
				
				return o;	
		 	}
		 	catch
		 	{
		 		return null;
		 	}       	
        }
    }
}
