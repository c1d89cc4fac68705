/*
 * Defines one column or row of the owner-drawn grid as three child panels: header, display and
 * input. Each panel hosts a label or an editor that depends on the item type. The constructor
 * builds every panel from the default type. The ItemType setter later rebuilds the input panel and
 * editor, adjusts header text and alignment, and adds or disposes a centered check box. Assigning
 * ParentGrid moves the panels out of the old grid's Controls and into the new one. MappingName can
 * seed HeaderText only while the parent grid is in design mode and not loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Security;

namespace SELROTEC.ACLibrary.Windows.Forms
{
    /// <summary>
    /// Kept out of the toolbox and off the design surface even though it derives from Component.
    /// </summary>
    [DesignTimeVisible(false)]
    [ToolboxItem(false)]
    public class SSDrawDataGridItem : Component
    {

        #region "フィールド"

        /// <summary>
        /// 親のGrid
        /// </summary>
        private SSDrawDataGrid _ParentGrid;
        /// <summary>
        /// Starts at the enum's default value, and the parameterless constructor builds every panel
        /// from that value until the ItemType setter replaces the input panel.
        /// </summary>
        private SSDrawDataGridItemType _ItemType;
        /// <summary>
        /// ヘッダー表示用の子のパネル
        /// </summary>
        [NonSerialized()]
        private SSDrawPanel _HeaderPanel;
        /// <summary>
        /// 表示用の子のパネル
        /// </summary>
        [NonSerialized()]
        private SSDrawPanel _DrawPanel;
        /// <summary>
        /// 入力用の子のパネル
        /// </summary>
        [NonSerialized()]
        private SSDrawPanel _InputPanel;

        /// <summary>
        /// ヘッダー表示用ラベル
        /// </summary>
        private SSLabel _HeaderLabel;
        /// <summary>
        /// 表示用ラベル
        /// </summary>
        private SSLabel _DrawLabel;
        /// <summary>
        /// 入力用のコントロール
        /// </summary>
        private Control _InputControl;

        /// <summary>
        /// カスタム用のヘッダーパネル
        /// </summary>
        private SSDrawPanel _CustomHeaderPanel;
        /// <summary>
        /// カスタム用の表示用パネル
        /// </summary>
        private SSDrawPanel _CustomDrawPanel;
        /// <summary>
        /// カスタム用の入力用パネル
        /// </summary>
        private SSDrawPanel _CustomInputPanel;


        /// <summary>
        /// Empty string, not null, marks these as unset; SetMappingNameToHeaderText and the
        /// ItemType setter compare HeaderText with string.Empty before filling it in.
        /// </summary>
        private string _MappingName = string.Empty;
        private string _HeaderText = string.Empty;
        private string _Format = string.Empty;

        /// <summary>
        /// Exists only while ItemType is CheckBox; it sits inside the display panel and is disposed
        /// and set to null when the type changes away.
        /// </summary>
        private SSCheckBox _CheckBox;
        #endregion

        #region "コンストラクタ"

        /// <summary>
        /// Builds the header, display and input panels in that order from the current type. The
        /// display label must exist before the input panel is laid out, because
        /// SetInputPanelProperties reads DrawLabel.UseCompatibleTextRendering. No grid is attached
        /// yet, so nothing is added to any Controls collection here.
        /// </summary>
        public SSDrawDataGridItem()
        {

            _HeaderPanel = CreateDrawPanel(_ItemType);
            _HeaderLabel = CreateDrawLabel(_ItemType);
            SetDrawPanelProperties(_HeaderPanel, _HeaderLabel);

            _DrawPanel = CreateDrawPanel(_ItemType);
            _DrawLabel = CreateDrawLabel(_ItemType);
            SetDrawPanelProperties(_DrawPanel, _DrawLabel);

            _InputPanel = CreateInputPanel(_ItemType);
            _InputControl = CreateInputControl(_ItemType);
            SetInputPanelProperties(_InputPanel, _InputControl);

        }

        /// <summary>
        /// Runs the parameterless constructor first, so the default panels exist before the
        /// properties are applied. The parent grid is still null, so setting MappingName cannot
        /// fill HeaderText. If itemType equals the field's default value, the ItemType setter does
        /// nothing and the panels from this() stay as built.
        /// </summary>
        public SSDrawDataGridItem(SSDrawDataGridItemType itemType, string mappingName) : this()
        {
            MappingName = mappingName;

            //ItemTypeを一番最後にすること
            ItemType = itemType;
        }
        #endregion

        #region "プロパティ"

        /// <summary>
        /// パネルの親を取得、設定する
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [System.ComponentModel.Browsable(false)]
        internal SSDrawDataGrid ParentGrid
        {
            get
            {
                return _ParentGrid;
            }
            // Detaches the panels from the old grid before switching and attaches them to the new
            // one. Assigning null only detaches, and reassigning the same grid removes and re-adds
            // the panels.
            set
            {
                RemovePanels(_ParentGrid);
                _ParentGrid = value;
                AddPanels(_ParentGrid);
            }
        }

        /// <summary>
        /// Adds the header, display and input panels to the grid's Controls in that order, skipping
        /// any that are null, as the input panel is for types without an editor. A null grid makes
        /// this a no-op.
        /// </summary>
        private void AddPanels(SSDrawDataGrid aGrid)
        {
            if (aGrid == null)
            {
                return;
            }


            if (_HeaderPanel != null)
            {
                aGrid.Controls.Add(_HeaderPanel);
            }

            if (_DrawPanel != null)
            {
                aGrid.Controls.Add(_DrawPanel);
            }

            if (_InputPanel != null)
            {
                aGrid.Controls.Add(_InputPanel);
            }

        }
        /// <summary>
        /// Mirror of AddPanels; a null grid is a no-op, so the ParentGrid and ItemType setters can
        /// call it on an item that has no parent yet.
        /// </summary>
        private void RemovePanels(SSDrawDataGrid aGrid)
        {
            if (aGrid == null)
            {
                return;
            }


            if (_HeaderPanel != null)
            {
                aGrid.Controls.Remove(_HeaderPanel);
            }
            if (_DrawPanel != null)
            {
                aGrid.Controls.Remove(_DrawPanel);
            }
            if (_InputPanel != null)
            {
                aGrid.Controls.Remove(_InputPanel);
            }
        }


        private SSDrawPanel CreateDrawPanel(SSDrawDataGridItemType itemType)
        {
            if (CanDrawItem(itemType))
            {
                return new SSDrawPanel();
            }
            else
            {
                return null;
            }

        }

        private SSLabel CreateDrawLabel(SSDrawDataGridItemType itemType)
        {
            if (CanDrawItem(itemType))
            {
                return new SSLabel();
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Returns true for every type, so the header and display panels and labels are never null.
        /// </summary>
        private bool CanDrawItem(SSDrawDataGridItemType itemType)
        {
            return true;
        }

        /// <summary>
        /// Yields a panel only for types NeedInputControl accepts; for the others the input panel
        /// is null and AddPanels and SetInputPanelProperties skip it.
        /// </summary>
        private SSDrawPanel CreateInputPanel(SSDrawDataGridItemType itemType)
        {
            if (NeedInputControl(itemType))
            {
                return new SSDrawPanel();
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Maps each editable type to its editor; IntTextBox and DecimalTextBox both get an
        /// SSNumTextBox. A type that passes NeedInputControl but has no case here yields null.
        /// </summary>
        private Control CreateInputControl(SSDrawDataGridItemType itemType)
        {
            if (NeedInputControl(itemType))
            {
                switch (itemType)
                {
                    case SSDrawDataGridItemType.TextBox:
                        {
                            SSTextBox aTextBox = new SSTextBox();
                            // Every editor created here has BorderStyle.None, so the editor draws
                            // no frame of its own inside the panel.
                            aTextBox.BorderStyle = BorderStyle.None;

                            return aTextBox;
                        }
                    case SSDrawDataGridItemType.HankakuTextBox:
                        {
                            SSHankakuTextBox aTextBox = new SSHankakuTextBox();
                            aTextBox.BorderStyle = BorderStyle.None;

                            return aTextBox;
                        }
                    case SSDrawDataGridItemType.KanaTextBox:
                        {
                            SSKanaTextBox aTextBox = new SSKanaTextBox();
                            aTextBox.BorderStyle = BorderStyle.None;

                            return aTextBox;
                        }
                    case SSDrawDataGridItemType.ZenkakuTextBox:
                        {
                            SSZenkakuTextBox aTextBox = new SSZenkakuTextBox();
                            aTextBox.BorderStyle = BorderStyle.None;

                            return aTextBox;
                        }
                    case SSDrawDataGridItemType.IntTextBox:
                        {
                            SSNumTextBox aTextBox = new SSNumTextBox();
                            aTextBox.BorderStyle = BorderStyle.None;
                            return aTextBox;
                        }

                    case SSDrawDataGridItemType.DecimalTextBox:
                        {
                            SSNumTextBox aTextBox = new SSNumTextBox();
                            aTextBox.BorderStyle = BorderStyle.None;
                            return aTextBox;
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Seven types take no editor: Custom, ReadOnly, No, FixedNo, State, CustomReadOnly and
        /// CheckBox. Every other type gets an input panel.
        /// </summary>
        private bool NeedInputControl(SSDrawDataGridItemType itemType)
        {
            if (itemType == SSDrawDataGridItemType.Custom || itemType == SSDrawDataGridItemType.ReadOnly ||
                itemType == SSDrawDataGridItemType.No || itemType == SSDrawDataGridItemType.FixedNo ||
                itemType == SSDrawDataGridItemType.State || itemType == SSDrawDataGridItemType.CustomReadOnly || itemType == SSDrawDataGridItemType.CheckBox)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Puts a 6x6 label at (1,1) in an 8x9 panel, anchored on all sides. When the panel is
        /// resized, the label keeps a 1-pixel left, top and right margin and a 2-pixel bottom
        /// margin. A null panel leaves nothing to lay out.
        /// </summary>
        private void SetDrawPanelProperties(SSDrawPanel aPanel, SSLabel aLabel)
        {
            if (aPanel == null)
            {
                return;
            }


            aPanel.Bounds = new Rectangle(0, 0, 8, 9);
            aPanel.Controls.Add(aLabel);
            aLabel.Bounds = new Rectangle(1, 1, 6, 6);
            aLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // While the grid is initializing, the label keeps its current TextAlign instead of
            // being set to MiddleLeft; it has already been added to the panel.
            if (SSDrawDataGrid.GridInitializing)
            {
                return;
            }

            aLabel.TextAlign = ContentAlignment.MiddleLeft;
        }

        /// <summary>
        /// Lays out an 8x8 input panel with the editor anchored top, left and right, so the editor
        /// widens with the panel but keeps its own height. The offset follows the display label's
        /// rendering mode: (1,1) with compatible rendering and (4,3) otherwise.
        /// </summary>
        private void SetInputPanelProperties(SSDrawPanel aPanel, Control aControl)
        {
            if (aPanel == null)
            {
                return;
            }

            aPanel.Bounds = new Rectangle(0, 0, 8, 8);
            aPanel.Controls.Add(aControl);
            if (DrawLabel.UseCompatibleTextRendering)
            {
                aControl.Bounds = new Rectangle(1, 1, 6, 6);
            }
            else
            {
                aControl.Bounds = new Rectangle(4, 3, 6, 6);
            }
            aControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            aPanel.BackColor = Color.Yellow;
            aControl.BackColor = Color.Yellow;
        }


        [Description("列(行)の種類を指定します")]
        [DefaultValue(SSDrawDataGridItemType.ReadOnly)]
        public SSDrawDataGridItemType ItemType
        {
            get
            {
                return _ItemType;
            }
            // Changes only when the type really differs. The old input panel is detached and
            // disposed, the input panel and control are rebuilt for the new type, and then all
            // panels are removed from and re-added to the current grid.
            set
            {
                if (_ItemType != value)
                {
                    //親になにもしていないもの
                    _ItemType = value;
                    RemovePanels(_ParentGrid);
                    if (_InputPanel != null)
                    {
                        // Disposing the panel also disposes the editor inside it, since WinForms
                        // disposes child controls with their parent.
                        _InputPanel.Dispose();
                    }
                    _InputPanel = CreateInputPanel(_ItemType);
                    _InputControl = CreateInputControl(_ItemType);
                    SetInputPanelProperties(_InputPanel, _InputControl);

                    // Custom panel references are kept only for Custom and CustomReadOnly and
                    // dropped on a switch to any other type.
                    if (value != SSDrawDataGridItemType.Custom && value != SSDrawDataGridItemType.CustomReadOnly)
                    {
                        _CustomHeaderPanel = null;
                        _CustomDrawPanel = null;
                        _CustomInputPanel = null;
                    }

                    // No and FixedNo fill an empty header with "行" but keep one already set, and
                    // right-align both labels. State always clears the header and centers both
                    // labels. Other types leave both unchanged.
                    if (value == SSDrawDataGridItemType.No || value == SSDrawDataGridItemType.FixedNo)
                    {
                        if (_HeaderText == string.Empty)
                        {
                            _HeaderText = "行";
                        }
                        _HeaderLabel.TextAlign = ContentAlignment.MiddleRight;
                        _DrawLabel.TextAlign = ContentAlignment.MiddleRight;
                    }
                    else if (value == SSDrawDataGridItemType.State)
                    {
                        _HeaderText = string.Empty;
                        _HeaderLabel.TextAlign = ContentAlignment.MiddleCenter;
                        _DrawLabel.TextAlign = ContentAlignment.MiddleCenter;
                    }

                    // Entering CheckBox creates a box above the display label, with empty text and
                    // AutoSize, so AdjustGridItemControl can center it by its own size.
                    if (value == SSDrawDataGridItemType.CheckBox)
                    {
                        _CheckBox = new SSCheckBox();
                        _DrawPanel.Controls.Add(_CheckBox);
                        _CheckBox.BringToFront();
                        _CheckBox.Text = string.Empty;
                        _CheckBox.AutoSize = true;
                    }
                    else
                    {
                        if (_CheckBox != null)
                        {
                            _DrawPanel.Controls.Remove(_CheckBox);
                            _CheckBox.Dispose();
                            _CheckBox = null;
                        }
                    }

                    // The panels were already removed at the start, so this pair leaves the new
                    // input panel and the existing header and display panels attached to the
                    // current grid.
                    RemovePanels(_ParentGrid);
                    AddPanels(_ParentGrid);
                }
            }

        }


        /// <summary>
        /// セルの高さが変わったときにチェックボックスの位置を調整する
        /// </summary>
        internal void AdjustGridItemControl()
        {
            // Only CheckBox items have a box to move.
            if (_CheckBox == null) { return; }

            //サイズ調整

            int aLeft = (_DrawPanel.Width - _CheckBox.Width) / 2;
            // Integer division centers the box: for a 60x20 panel and a 15x14 box, left = (60 -
            // 15) / 2 = 22 and top = (20 - 14) / 2 = 3. A box larger than the panel gets a
            // negative offset.
            int aTop = (_DrawPanel.Height - _CheckBox.Height) / 2;

            _CheckBox.Location = new Point(aLeft, aTop);
        }

        /// <summary>
        /// バインドする項目名
        /// </summary>
        [DefaultValue("")]
        [Localizable(true)]
        [Description("バインドする項目名を指定します。")]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string MappingName
        {
            get
            {
                return _MappingName;
            }
            set
            {
                _MappingName = value;
                SetMappingNameToHeaderText();
            }
        }

        /// <summary>
        /// Copies MappingName into HeaderText only when HeaderText is empty, a parent grid is set,
        /// and that grid is in design mode and not loading. Otherwise HeaderText is left alone.
        /// </summary>
        private void SetMappingNameToHeaderText()
        {
            if (_HeaderText != string.Empty)
            {
                return;
            }
            if (_ParentGrid == null)
            {
                return;
            }
            if (_ParentGrid.IsDesignMode() && !_ParentGrid.IsLoading())
            {
                _HeaderText = _MappingName;
            }

        }

        [DefaultValue("")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Description("見出しの項目名を指定します。")]
        [System.ComponentModel.Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string HeaderText
        {
            get
            {
                return _HeaderText;
            }
            // Has no side effects; setting it back to empty re-enables the fill from MappingName
            // and the default header for No/FixedNo.
            set
            {
                _HeaderText = value;
            }
        }

        [DefaultValue("")]
        [Localizable(true)]
        [Description("フォーマット形式を指定します。")]
        public string Format
        {
            get
            {
                return _Format;
            }
            // Stored only; nothing in this class reads it.
            set
            {
                _Format = value;
            }
        }

        /// <summary>
        /// The item rebuilds its own panels, so they are hidden from the property grid and not
        /// written by the designer serializer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("ヘッダー表示用のDrawPanel")]
        public SSDrawPanel HeaderPanel
        {
            get
            {
                return _HeaderPanel;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("表示用のDrawPanel")]
        public SSDrawPanel DrawPanel
        {
            get
            {
                return _DrawPanel;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("入力用のDrawPanel")]
        public SSDrawPanel InputPanel
        {
            get
            {
                return _InputPanel;
            }
        }

        /// <summary>
        /// Serialized as Content: the designer writes the label's property values onto the label
        /// the constructor created rather than replacing it.
        /// </summary>
        [Category("表示")]
        [Description("ヘッダー表示用ラベル")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SSLabel HeaderLabel
        {
            get
            {
                return _HeaderLabel;
            }
        }

        [Category("表示")]
        [Description("セルの表示用ラベル")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SSLabel DrawLabel
        {
            get
            {
                return _DrawLabel;
            }
        }


        /// <summary>
        /// Null for display-only types; a new editor replaces it when ItemType changes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Description("入力用コントロール")]
        public Control InputControl
        {
            get
            {
                return _InputControl;
            }
        }

        /// <summary>
        /// Plain storage with no type check; the ItemType setter clears it on a switch away from
        /// Custom or CustomReadOnly.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
        [Description("ヘッダ表示用のカスタムパネル　ItemType=Customのときのみ有効")]
        [Browsable(true)]
        public SSDrawPanel CustomHeaderPanel
        {
            get
            {
                return _CustomHeaderPanel;
            }
            set
            {
                _CustomHeaderPanel = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
        [Description("セル表示用のカスタムパネル　ItemType=Customのときのみ有効")]
        [Browsable(true)]
        public SSDrawPanel CustomDrawPanel
        {
            get
            {
                return _CustomDrawPanel;
            }
            set
            {
                _CustomDrawPanel = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
        [Description("セル入力用のカスタムパネル　ItemType=Customのときのみ有効")]
        [Browsable(true)]
        public SSDrawPanel CustomInputPanel
        {
            get
            {
                return _CustomInputPanel;
            }
            set
            {
                _CustomInputPanel = value;
            }
        }

        /// <summary>
        /// Null unless ItemType is CheckBox.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SSCheckBox CheckBox
        {
            get
            {
                return _CheckBox;
            }
        }


        #endregion

        #region "チェック用の設定"
        /// <summary>
        /// Typed as object, but StringConverter makes the property grid edit the value as text; the
        /// default is an empty string.
        /// </summary>
        private System.Object _CheckTrueValue = "";

        [DefaultValue("")]
        [TypeConverter(typeof(StringConverter))]
        public System.Object CheckTrueValue
        {
            get
            {
                return _CheckTrueValue;
            }
            set
            {
                _CheckTrueValue = value;
            }
        }

        private System.Object _CheckFalseValue = "";

        [DefaultValue("")]
        [TypeConverter(typeof(StringConverter))]
        public System.Object CheckFalseValue
        {
            get
            {
                return _CheckFalseValue;
            }
            set
            {
                _CheckFalseValue = value;
            }
        }
        #endregion
    }

}
