/*
 * Draws one numbered icon slot: a number label above a picture box inside a panel whose background
 * shows as a frame when the slot is selected. Gaining focus, either directly or through a click on
 * any child, marks the slot selected and raises Selected. This class never clears the mark itself.
 */
using System;
using System.Windows.Forms;

namespace SELROTEC.ACSystem.ACCommon.Windows.Forms
{
    internal partial class ACIconMenuInfoViewUserControl : SELROTEC.ACSystem.ACCommon.BaseClass.SSUserControlBase
    {
        int _number;
        bool _isSelected;
        string _filePath = string.Empty;

        EventHandler _selected;

        public ACIconMenuInfoViewUserControl()
        {
            InitializeComponent();
        }

        public ACIconMenuInfoViewUserControl(int number, string filePath, string title)
        {
            InitializeComponent();

            this.Number = number;
            this.FilePath = filePath;
            this.Title = title;
        }

        public string Title { get; set; }

        public System.Drawing.Font NumberFont
        {
            get
            {
                return this.numberLabel.Font;
            }
            set
            {
                this.numberLabel.Font = value;
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                // An unchanged path returns early; a path for which GetIconImage returns null
                // keeps the previous path and picture, and the old image is disposed only once a
                // replacement exists.
                if (_filePath == value)
                {
                    return;
                }

                System.Drawing.Image image = ACIconMenuInfo.GetIconImage(value);
                if (image != null)
                {
                    if (this.iconPictureBox.Image != null)
                    {
                        this.iconPictureBox.Image.Dispose();
                    }

                    this.iconPictureBox.Image = image;

                    _filePath = value;
                }
            }
        }

        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                // The label updates only on change, so constructing with number 0 leaves the
                // designer text "No" in place, because _number already starts at 0.
                if (_number != value)
                {
                    _number = value;

                    this.numberLabel.Text = _number.ToString();
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;

                // focusPanel has 2-pixel padding around the docked picture box, so its back color
                // appears as a border: blue when selected, the system control color otherwise.
                if (_isSelected)
                {
                    this.focusPanel.BackColor = System.Drawing.Color.Blue;
                }
                else
                {
                    this.focusPanel.BackColor = System.Drawing.SystemColors.Control;
                }
            }
        }

        private void ChildControl_Click(object sender, System.EventArgs e)
        {
            // Focusing first raises Enter, which selects the slot, and only then is the control's
            // own Click raised with the child's event data.
            this.Focus();
            base.OnClick(e);
        }

        private void ACIconMenuInfoViewerUserControl_Enter(object sender, System.EventArgs e)
        {
            // Returning early stops repeated focus on an already selected slot from raising
            // Selected again.
            if (this.IsSelected)
            {
                return;
            }

            this.IsSelected = true;

            if (_selected != null)
            {
                _selected(sender, e);
            }
        }

        internal event EventHandler Selected
        {
            add
            {
                _selected += value;
            }
            remove
            {
                _selected -= value;
            }
        }
    }
}
