/*
 * Decorates nodes of an Infragistics UltraTree: a border around node images, extra text after the
 * node, and yellow highlights behind each occurrence of SearchText. GetPhasesToFilter chooses a
 * draw phase per element type and stores the Graphics in a static field, which DrawElement then
 * draws with, so DrawElement relies on GetPhasesToFilter having run first for the same paint. Only
 * nodes that also implement ITreeNode and belong to a control are decorated.
 */
using Infragistics.Win;
using System;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;

namespace SYDATO.A5.EAP.ObjectTree
{
	/// <summary>
	/// 树节点图片画刷。
	/// 包括状态框，状态文字，更新数目框。
	/// </summary>
	public class TreeNodesDrawFilter : IUIElementDrawFilter
	{
		#region IUIElementDrawFilter 成员

		/// <summary>
		/// 用来绘图的Graphics
		/// </summary>
		private static Graphics CachedGraphics;

		/// <summary>
		/// 想要查看的内容，为空则不特殊高亮查看
		/// </summary>
		private string _SearchText = string.Empty;

		/// <summary>
		/// 想要查看的内容，为空则不特殊高亮查看
		/// </summary>
		public string SearchText
		{
			get { return _SearchText; }
			set { _SearchText = value; }
		}

		/// <summary>
		/// 获取IUIElementDrawFilter
		/// </summary>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		DrawPhase IUIElementDrawFilter.GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			// Kept so that DrawElement, which measures and draws through CachedGraphics, uses the
			// Graphics of the current paint.
			CachedGraphics = drawParams.Graphics;
			UltraTreeNode node = drawParams.Element.GetContext(typeof(UltraTreeNode), true) as UltraTreeNode;
			if (node != null)
			{
				// Selectable-area and image elements are filtered after being drawn; any other
				// element, or one outside a node, gets DrawPhase.None.
				if (drawParams.Element is NodeSelectableAreaUIElement)
				{
					return DrawPhase.AfterDrawElement;
				}

				// The highlight is painted before the foreground phase of the text element.
				if (drawParams.Element is NodeTextUIElement)
				{
					return DrawPhase.BeforeDrawForeground;
				}

				if (drawParams.Element is ImageUIElement)
				{
					return DrawPhase.AfterDrawElement;
				}
			}

			return DrawPhase.None;
		}

		/// <summary>
		/// 画图
		/// </summary>
		/// <param name="drawPhase"></param>
		/// <param name="drawParams"></param>
		/// <returns></returns>
		bool IUIElementDrawFilter.DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			UltraTreeNode node = drawParams.Element.GetContext(typeof(UltraTreeNode), true) as UltraTreeNode;
			if (node != null)
			{
				ITreeNode tn = node as ITreeNode;
				// Nodes that are not ITreeNode or have no control get no decoration, and the
				// method returns false.
				if (null != node.Control && null != tn)
				{
					if (drawPhase == DrawPhase.AfterDrawElement)
					{
						if (drawParams.Element is ImageUIElement)
						{
							// 状态框	
                            if (tn.HasIconBorder)
                            {
                                //状态框自定义
                                drawParams.DrawBorders(UIElementBorderStyle.RaisedSoft, Border3DSide.All,
                                    Color.Empty == tn.IconBorderColor ? Color.DarkBlue : tn.IconBorderColor,
                                    Color.White, Color.White, drawParams.InvalidRect, drawParams.InvalidRect);
                            }
						}
						else
						{
							// True when extra text was drawn or the node is loading or in error.
							bool bDrawed = false;
                            // 状态文字
                            if (tn.ExtraInfo != string.Empty)
							{
								// The text starts at the right edge of the element; for X=20 and
								// Width=80 it is drawn at x=100, one pixel below the top.
								Rectangle rect = drawParams.Element.RectInsideBorders;
								using (Brush brush = new SolidBrush(FontColorHelper.ExtraInfoColor))
								CachedGraphics.DrawString(
                                    tn.ExtraInfo,
									FontColorHelper.ExtraInfoFont, 
									brush, rect.X + rect.Width,
                                    rect.Y + 1,
									StringFormat.GenericDefault);
								bDrawed = true;
							}

                            if (tn.IsLoding)
							{
								bDrawed = true;
							}
							else if (tn.IsError)
							{
								bDrawed = true;
							}

							return bDrawed;
						}
					}
					else if (drawPhase == DrawPhase.BeforeDrawForeground)
					{
						string sText = node.Text;
						// string.Contains is case-sensitive, and an empty SearchText turns
						// highlighting off.
						if (!string.IsNullOrEmpty(SearchText) && sText.Contains(SearchText))
						{
							AppearanceData localData = new AppearanceData();
							AppearancePropFlags nRequestedProps = AppearancePropFlags.FontData;
							node.ResolveAppearance(ref localData, ref nRequestedProps);
							Font font = localData.CreateFont(node.Control.Font);
							// Falls back to the control font when the resolved appearance gives
							// none.
							font = (null == font) ? node.Control.Font : font;

							//查找目标文字每个子文字所占的空间
							SizeF sizeFind = CachedGraphics.MeasureString(SearchText, font);
							int nStart = -1;
							do
							{
								// Restarting at nStart+1 also finds overlapping matches: "aa" in
								// "aaa" matches at 0 and 1; IndexOf returning -1 ends the loop.
								nStart = sText.IndexOf(SearchText, nStart + 1);
								if (nStart >= 0)
								{
									// The highlight is shifted right by the width of the text
									// before the match and sized to the measured search text.
									SizeF sizeBefore = CachedGraphics.MeasureString(sText.Substring(0, nStart), font);
									CachedGraphics.FillRectangle(drawParams.CreateSolidBrush(Color.Yellow),
										new Rectangle(
											new Point(
												drawParams.Element.Rect.Location.X + sizeBefore.ToSize().Width,
												drawParams.Element.Rect.Location.Y),
											sizeFind.ToSize()));
								}
							}
							while (nStart >= 0);
						}
					}
				}
			}
			// False leaves the default drawing in place, so the node text is painted over its
			// highlight.
			return false;
		}

		#endregion
	}
}
