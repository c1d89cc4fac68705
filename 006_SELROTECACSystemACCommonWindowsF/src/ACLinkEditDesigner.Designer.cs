using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
	[PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
	public class ACLinkEditDesigner : System.Windows.Forms.Design.ScrollableControlDesigner
	{
		DesignerActionListCollection _actionLists = new DesignerActionListCollection();

		public ACLinkEditDesigner()
		{
		}

		protected override void OnPaintAdornments(PaintEventArgs pe)
		{
			ACLinkEdit designerControl = this.Component as ACLinkEdit;
			if (designerControl == null || ! designerControl.Visible)
			{
				return;
			}

			var rectangle = this.Control.ClientRectangle;

			if (designerControl.BorderStyle == System.Windows.Forms.BorderStyle.None)
			{
				using (var pen = new Pen(Color.Black))
				{
				    pen.DashStyle = DashStyle.Dot;

					// 点線を描く場合、BorderStyleがNoneの場合は、微妙にレイアウトが目視にてずれるように見える！
				    rectangle.Width -= 1;
				    rectangle.Height -= 1;
					pe.Graphics.DrawRectangle(pen, rectangle);
				}
			}

			for (int index = 0; index < designerControl.TextBoxCount; index++)
			{
				TextBox textBox = designerControl.GetTextBox(index);
				string  str = (index + 1).ToString();
				PointF  pointF = new PointF(rectangle.X + textBox.Location.X - 10, rectangle.Y + textBox.Location.Y);

				pe.Graphics.DrawString(str, designerControl.Font, new SolidBrush(Color.Gray), pointF);
			}

			base.OnPaintAdornments(pe);
		}

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			this.ActionLists.Add(new ACLinkEditActionList(component));
		}
		
		public override DesignerActionListCollection ActionLists
		{
			get { return _actionLists; }
		}
		
		internal class ACLinkEditActionList : DesignerActionList
		{
			IDesignerHost _host;
			ACLinkEdit    _linkEdit;
			
			public ACLinkEditActionList(IComponent component)
				: base(component)
			{
				_linkEdit = component as ACLinkEdit;
				_host = this.Component.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
				}
			
			public override DesignerActionItemCollection GetSortedActionItems()
			{
				return new DesignerActionItemCollection() 
				{
					new DesignerActionMethodItem(this, "AddTextBox", "ACTextBoxの新規追加", true)
				};
			}
			
			void AddTextBox()
			{
				if(null != _host)
				{
					var newTextBox = _host.CreateComponent(typeof(ACTextBox)) as ACTextBox;
					_linkEdit.Controls.Add(newTextBox);
				}
			}
		}
	}
}
