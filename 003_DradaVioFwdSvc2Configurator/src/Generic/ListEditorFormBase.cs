/*
 * Modal dialog that edits a working copy of a list: a read-only grid lists the items, and a
 * property grid edits the selected one. Assigning List clones the given list and binds the clone.
 * Cancel points _list back at the caller's list, while OK leaves the edited clone in List. Grid
 * position and list changes restart a 250 ms timer that recomputes the button states. OK is
 * enabled only after an item has changed and while no item reports an error. Replacing the data
 * source rebuilds the grid columns and clears the dirty flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DradaVio.FwdSvc2.Configurator.Attribute;
using DisplayInListEditorAttribute = DradaVio.FwdSvc2.CommonRuntime.Gui.DisplayInListEditorAttribute;

namespace DradaVio.FwdSvc2.Configurator.Generic
{
    public class ListEditorFormBase<T> : Form where T: class, IDataErrorInfo, ICloneable<T>, new()
    {
        #region Fields

        #region Private

        /// <summary>
        /// Set by every current-item change and cleared when the data source is replaced. Together
        /// with HasErrors it decides whether OK is enabled.
        /// </summary>
        bool _dirty;
        /// <summary>
        /// _list is the working clone bound to the grid. _listSource is the caller's list, used for
        /// the identity check in the List setter and restored by Cancel.
        /// </summary>
        ListWithDataErrorInfo<T> _list;
        ListWithDataErrorInfo<T> _listSource;
        /// <summary>
        /// Re-entrancy guards: a state update that is triggered while one is already running does
        /// nothing.
        /// </summary>
        volatile bool _updatingStatuses;
        volatile bool _updatingOKStatus;

        /// <summary>
        /// These stay null unless the three-string constructor supplies them, and OnLoad applies
        /// only the non-null ones.
        /// </summary>
        readonly string _caption;
        readonly string _listLabel;
        readonly string _propertyGridLabel;

        #endregion

        #region Controls

        #region Non-collectable

        IContainer components;

        #endregion

        Button btnOK;
        Button btnCancel;
        SplitContainer splitContainer;
        Button btnUp;
        Button btnDown;
        Label lItems;
        DataGridView dg;
        Button btnAdd;
        Button btnRemove;
        Label lProperties;
        PropertyGrid pg;

        ContextMenuStrip dgRowContextMenu;
        ToolStripMenuItem miAdd;
        ToolStripMenuItem miClone;
        ToolStripMenuItem miRemove;
        ToolStripMenuItem miUp;
        ToolStripMenuItem miDown;

        BindingSource bindingSource;
        Timer tmUpdateButtonState;

        ContextMenuStrip dgContextMenu;
        ToolStripMenuItem miAdd2;

        #endregion

        #endregion

        #region Methods

        #region Public

        public ListEditorFormBase()
        {
            InitializeComponent();

            // Clearing the designer text ("U"/"D") leaves only the arrow image on each button.
            btnUp.Text = "";
            btnUp.Image = GetButtonImageFromSystemDesign("upButton");

            btnDown.Text = "";
            btnDown.Image = GetButtonImageFromSystemDesign("downButton");
        }

        public ListEditorFormBase(ListWithDataErrorInfo<T> list)
            : this()
        {
            List = list;
        }

        public ListEditorFormBase(string caption, string listLabel, string propertyGridLabel)
            : this()
        {
            if (caption != null)
            {
                _caption = caption;
            }
            if (listLabel != null)
            {
                _listLabel = listLabel;
            }
            if (propertyGridLabel != null)
            {
                _propertyGridLabel = propertyGridLabel;
            }
        }

        public ListWithDataErrorInfo<T> List
        {
            get
            {
                return _list;
            }
            set
            {
                // Assigning the same list again is ignored, so edits already made in the clone are
                // kept. A null value fails at Clone, so callers must pass a list.
                if (!ReferenceEquals(_listSource, value))
                {
                    _list = value.Clone();
                    _listSource = value;
                    // Rebinding raises DataSourceChanged, which rebuilds the columns and resets
                    // _dirty.
                    bindingSource.DataSource = _list;
                }
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Checks the current item first, then every other item, skipping the current index, and
        /// stops at the first non-empty Error. With no current item (position -1), the loop covers
        /// all items.
        /// </summary>
        bool HasErrors
        {
            get
            {
                bool hasErrors = false;

                if (_list != null)
                {
                    int position = bindingSource.Position;

                    if (position >= 0)
                    {
                        hasErrors = !string.IsNullOrEmpty(((IDataErrorInfo)bindingSource.Current).Error);
                    }
                    if (!hasErrors)
                    {
                        for (int i = 0; i < _list.Count && !hasErrors; i++)
                        {
                            if (i != position)
                            {
                                T item = _list[i];
                                hasErrors = !string.IsNullOrEmpty(item.Error);
                            }
                        }
                    }
                }
                return hasErrors;
            }
        }

        void InitDataBindings()
        {
            ((ISupportInitialize)dg).BeginInit();
            pg.SelectedObject = null;
            pg.Enabled = false;
            dg.Columns.Clear();

            bindingSource.DataSource = _list;
            RecreateListColumns();

            ((ISupportInitialize)dg).EndInit();
        }

        void RecreateListColumns()
        {
            // A property becomes a column only when it has exactly one DisplayInListEditor
            // attribute that is set to true and exactly one LDisplayName attribute. Other
            // properties are skipped silently.
            PropertyInfo[] listItemPropertyInfos = typeof(T).GetProperties();
            List<DataGridViewColumn> columnsToAdd = new List<DataGridViewColumn>();
            foreach (PropertyInfo propertyInfo in listItemPropertyInfos)
            {
                DisplayInListEditorAttribute[] displayInListEditors = (DisplayInListEditorAttribute[])propertyInfo.GetCustomAttributes(typeof(DisplayInListEditorAttribute), false);

                if (displayInListEditors.Length == 1 && displayInListEditors[0].DisplayInListEditor)
                {
                    LDisplayNameAttribute[] localizedDisplayNames = (LDisplayNameAttribute[])propertyInfo.GetCustomAttributes(typeof(LDisplayNameAttribute), false);

                    if (localizedDisplayNames.Length == 1)
                    {
                        string displayName = localizedDisplayNames[0].DisplayName;

                        DataGridViewTextBoxColumn columnToAdd = new DataGridViewTextBoxColumn();
                        columnToAdd.DataPropertyName = propertyInfo.Name;
                        columnToAdd.HeaderText = displayName;
                        columnToAdd.MinimumWidth = 100;
                        columnToAdd.Name = displayName;
                        columnToAdd.Resizable = DataGridViewTriState.True;
                        // In Fill mode, the weight of 1000 against the row-number column's 0.001
                        // gives almost all the spare width to the data columns.
                        columnToAdd.FillWeight = 1000;
                        columnToAdd.ReadOnly = true;

                        columnsToAdd.Add(columnToAdd);
                    }
                }
            }
            {
                // Adding "##" column for row numbers.
                DataGridViewTextBoxColumn columnToAdd = new DataGridViewTextBoxColumn();
                columnToAdd.MinimumWidth = 30;
                columnToAdd.Width = 30;
                columnToAdd.Resizable = DataGridViewTriState.False;
                columnToAdd.HeaderText = "##";
                columnToAdd.ValueType = typeof(int);
                columnToAdd.ReadOnly = true;
                columnToAdd.FillWeight = 1e-3f;
                columnToAdd.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleRight;

                // Putting this column at index 0 makes it Cells[0], which the row added/removed
                // handlers fill with 1-based numbers.
                columnsToAdd.Insert(0, columnToAdd);
            }
            dg.Columns.AddRange(columnsToAdd.ToArray());
        }

        void OnBindingSourcePositionChanged(object sender, EventArgs e)
        {
            if (bindingSource.Position >= 0)
            {
                pg.Enabled = true;
                pg.SelectedObject = bindingSource.Current;
            }
            else
            {
                pg.Enabled = false;
            }
            // Turning the timer off and on restarts its interval, so a burst of changes leads to
            // one button update 250 ms after the last change.
            tmUpdateButtonState.Enabled = false;
            tmUpdateButtonState.Enabled = true;
        }

        void OnCancelClick(object sender, EventArgs e)
        {
            // Drops the working clone, so List again returns the caller's original, unchanged
            // list.
            _list = _listSource;
        }

        void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                    // Adding, deleting or moving an item can leave the position index unchanged
                    // while the neighbours and the count change, and Up/Down/Remove depend on
                    // those.
                    OnBindingSourcePositionChanged(this, EventArgs.Empty);
                    break;
            }
        }

        void OnBindingSourceDataSourceChanged(object sender, EventArgs e)
        {
            _dirty = false;
            InitDataBindings();
            OnBindingSourcePositionChanged(this, EventArgs.Empty);
        }

        void OnBindingSourceAddingNew(object sender, AddingNewEventArgs e)
        {
            // Requires T's parameterless constructor. Only public, non-indexed instance properties
            // with exactly one DefaultValueAttribute get its value; indexers are skipped because
            // they need index arguments.
            T obj = new T();
            Type objType = obj.GetType();

            PropertyInfo[] objProperties = objType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo objProperty in objProperties)
            {
                if (objProperty.GetIndexParameters().Length == 0)
                {
                    DefaultValueAttribute[] objPropertyDefaultValueAttributes = (DefaultValueAttribute[])objProperty.GetCustomAttributes(typeof(DefaultValueAttribute), false);
                    if (objPropertyDefaultValueAttributes.Length == 1)
                    {
                        objProperty.SetValue(obj, objPropertyDefaultValueAttributes[0].Value, null);
                    }
                }
            }

            e.NewObject = obj;
        }

        void OnBindingSourceCurrentItemChanged(object sender, EventArgs e)
        {
            dg.Invalidate();
            _dirty = true;
            // OK is re-evaluated at once, without waiting for the timer.
            UpdateOKButtonState();
        }

        void UpdateButtonsState()
        {
            if (!_updatingStatuses)
            {
                try
                {
                    _updatingStatuses = true;

                    int position = bindingSource.Position;
                    int count = _list.Count;

                    btnAdd.Enabled = _list.AllowNew;
                    // With 3 items: at position 0, Up is off and Down is on (0 < 2); at position
                    // 2, Down is off. At position -1, Remove, Up and Down are all off.
                    btnRemove.Enabled = _list.AllowRemove && position >= 0;
                    btnUp.Enabled = _list.AllowEdit && position > 0;
                    btnDown.Enabled = _list.AllowEdit && position < count - 1 && position >= 0;

                    UpdateOKButtonState();
                }
                finally
                {
                    _updatingStatuses = false;
                }
            }
        }

        void UpdateOKButtonState()
        {
            if (!_updatingOKStatus)
            {
                try
                {
                    _updatingOKStatus = true;

                    // An unedited list never enables OK, even when it is valid.
                    btnOK.Enabled = _dirty && !HasErrors;
                }
                finally
                {
                    _updatingOKStatus = false;
                }
            }
        }

        void OnAddClick(object sender, EventArgs e)
        {
            bindingSource.AddNew();
        }

        void OnRemoveClick(object sender, EventArgs e)
        {
            bindingSource.RemoveCurrent();
        }

        void OnCloneClick(object sender, EventArgs e)
        {
            // The clone is appended at the end of the list, not next to its source.
            T item = ((ICloneable<T>)bindingSource.Current).Clone();
            bindingSource.Add(item);
        }

        void OnUpClick(object sender, EventArgs e)
        {
            int position = bindingSource.Position;
            if (position > 0)
            {
                // Events are suppressed while the same item briefly appears twice. Position 2 in
                // [a,b,c]: Insert c at 1 gives [a,c,b,c], and RemoveAt 3 gives [a,c,b]. The
                // selection then follows the moved item.
                _list.RaiseListChangedEvents = false;
                _list.Insert(position - 1, _list[position]);
                _list.RemoveAt(position + 1);
                _list.RaiseListChangedEvents = true;

                bindingSource.Position = position - 1;
            }
        }

        void OnDownClick(object sender, EventArgs e)
        {
            int position = bindingSource.Position;
            if (position < bindingSource.Count - 1)
            {
                _list.RaiseListChangedEvents = false;
                // Position 1 in [a,b,c]: Insert b at 3 gives [a,b,c,b], and RemoveAt 1 gives
                // [a,c,b]; the selection moves to index 2.
                _list.Insert(position + 2, _list[position]);
                _list.RemoveAt(position);
                _list.RaiseListChangedEvents = true;
                bindingSource.Position = position + 1;
            }
        }

        void OnRowContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            miAdd.Enabled = btnAdd.Enabled;
            miRemove.Enabled = btnRemove.Enabled;
            // Clone needs a current item, which Remove being enabled implies, and also permission
            // to add.
            miClone.Enabled = btnRemove.Enabled && btnAdd.Enabled;
            miUp.Enabled = btnUp.Enabled;
            miDown.Enabled = btnDown.Enabled;
        }

        void OnUpdateButtonStateTimerTick(object sender, EventArgs e)
        {
            // One-shot: the timer stops itself until the next position or list change restarts it.
            tmUpdateButtonState.Enabled = false;
            UpdateButtonsState();
        }

        void OnDataGridViewRowAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Rows from the affected index onward have shifted, so each is renumbered. Removing
            // index 1 out of 4 rows leaves 3 rows, and indices 1 and 2 get 2 and 3.
            for (int rowIndex = e.RowIndex; rowIndex < dg.Rows.Count; rowIndex++)
            {
                dg.Rows[rowIndex].Cells[0].Value = rowIndex + 1;
            }
        }

        void OnDataGridViewRowRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            for (int rowIndex = e.RowIndex; rowIndex < dg.Rows.Count; rowIndex++)
            {
                dg.Rows[rowIndex].Cells[0].Value = rowIndex + 1;
            }
        }

        void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            miAdd2.Enabled = btnAdd.Enabled;
        }

        void OnRowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // A right-click on a row first makes that row current, so the row menu acts on the row
            // that was clicked.
            bindingSource.Position = e.RowIndex;
        }
        void OnLoad(object sender, EventArgs e)
        {
            if (_caption != null)
            {
                Text = _caption;
            }
            if (_listLabel != null)
            {
                lItems.Text = _listLabel;
            }
            if (_propertyGridLabel != null)
            {
                lProperties.Text = _propertyGridLabel;
            }
        }

        /// <summary>
        /// Reuses the arrow images from the design-time CollectionEditor's resources so these
        /// buttons look like the standard collection editor's; Mono has none, and gets a blank
        /// placeholder.
        /// </summary>
        static Image GetButtonImageFromSystemDesign(string buttonName)
        {
            Type collectionEditorType = typeof(CollectionEditor);
            ComponentResourceManager resourceManager = new ComponentResourceManager(collectionEditorType);
            try
            {
                // The key is built from the name, e.g. "upButton.Image".
                return (Image)resourceManager.GetObject(string.Format("{0}.Image", buttonName));
            }
            catch (System.Resources.MissingManifestResourceException)
            {
                return new Bitmap(16, 16);
            }
        }

        #endregion
        #endregion
        #region Control initialization

        /// <summary>
        /// components owns the timer, both context menus and the binding source, so they are
        /// disposed with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every handler. The grid does not generate its own columns,
        /// its users cannot add rows, and it binds to bindingSource. OK and Cancel close the dialog
        /// through their DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            btnOK = new Button();
            btnCancel = new Button();
            splitContainer = new SplitContainer();
            dg = new DataGridView();
            dgContextMenu = new ContextMenuStrip(components);
            miAdd2 = new ToolStripMenuItem();
            bindingSource = new ItemBindingSource(components);
            dgRowContextMenu = new ContextMenuStrip(components);
            miAdd = new ToolStripMenuItem();
            miClone = new ToolStripMenuItem();
            miRemove = new ToolStripMenuItem();
            ToolStripSeparator miRowContextMenuSeparator = new ToolStripSeparator();
            miUp = new ToolStripMenuItem();
            miDown = new ToolStripMenuItem();
            btnAdd = new Button();
            btnRemove = new Button();
            lItems = new Label();
            btnUp = new Button();
            btnDown = new Button();
            pg = new PropertyGrid();
            lProperties = new Label();
            tmUpdateButtonState = new Timer(components);
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dg).BeginInit();
            dgContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
            dgRowContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(421, 365);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 3;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(502, 365);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // splitContainer
            // 
            splitContainer.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            splitContainer.Location = new System.Drawing.Point(13, 13);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(dg);
            splitContainer.Panel1.Controls.Add(btnAdd);
            splitContainer.Panel1.Controls.Add(btnRemove);
            splitContainer.Panel1.Controls.Add(lItems);
            splitContainer.Panel1.Controls.Add(btnUp);
            splitContainer.Panel1.Controls.Add(btnDown);
            splitContainer.Panel1MinSize = 100;
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(pg);
            splitContainer.Panel2.Controls.Add(lProperties);
            splitContainer.Panel2MinSize = 100;
            splitContainer.Size = new System.Drawing.Size(564, 346);
            splitContainer.SplitterDistance = 278;
            splitContainer.TabIndex = 4;
            // 
            // dg
            // 
            dg.AllowUserToAddRows = false;
            dg.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Info;
            dg.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            dg.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
                                          | AnchorStyles.Left) 
                                         | AnchorStyles.Right)));
            dg.AutoGenerateColumns = false;
            dg.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dg.BackgroundColor = System.Drawing.SystemColors.Window;
            dg.BorderStyle = BorderStyle.Fixed3D;
            dg.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dg.ContextMenuStrip = dgContextMenu;
            dg.DataSource = bindingSource;
            dg.Location = new System.Drawing.Point(3, 33);
            dg.MultiSelect = false;
            dg.Name = "dg";
            dg.ReadOnly = true;
            dg.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dg.RowTemplate.ContextMenuStrip = dgRowContextMenu;
            dg.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dg.ShowCellErrors = false;
            dg.ShowEditingIcon = false;
            dg.Size = new System.Drawing.Size(271, 281);
            dg.StandardTab = true;
            dg.TabIndex = 2;
            dg.RowContextMenuStripNeeded += new DataGridViewRowContextMenuStripNeededEventHandler(this.OnRowContextMenuStripNeeded);
            dg.RowsAdded += new DataGridViewRowsAddedEventHandler(this.OnDataGridViewRowAdded);
            dg.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.OnDataGridViewRowRemoved);
            // 
            // dgContextMenu
            // 
            dgContextMenu.Items.AddRange(new ToolStripItem[] {
            miAdd2});
            dgContextMenu.Name = "dgContextMenu";
            dgContextMenu.Size = new System.Drawing.Size(105, 26);
            dgContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnContextMenuOpening);
            // 
            // miAdd2
            // 
            miAdd2.Name = "miAdd2";
            miAdd2.Size = new System.Drawing.Size(104, 22);
            miAdd2.Text = "&Add";
            miAdd2.Click += new System.EventHandler(this.OnAddClick);
            // 
            // bindingSource
            // 
            bindingSource.AddingNew += new AddingNewEventHandler(this.OnBindingSourceAddingNew);
            bindingSource.PositionChanged += new System.EventHandler(this.OnBindingSourcePositionChanged);
            bindingSource.DataSourceChanged += new System.EventHandler(this.OnBindingSourceDataSourceChanged);
            bindingSource.CurrentItemChanged += new System.EventHandler(this.OnBindingSourceCurrentItemChanged);
            bindingSource.ListChanged += new System.ComponentModel.ListChangedEventHandler(this.OnBindingSourceListChanged);
            // 
            // dgRowContextMenu
            // 
            dgRowContextMenu.Items.AddRange(new ToolStripItem[] {
            miAdd,
            miClone,
            miRemove,
            miRowContextMenuSeparator,
            miUp,
            miDown});
            dgRowContextMenu.Name = "dgContextMenu";
            dgRowContextMenu.Size = new System.Drawing.Size(138, 120);
            dgRowContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnRowContextMenuOpening);
            // 
            // miAdd
            // 
            miAdd.Name = "miAdd";
            miAdd.Size = new System.Drawing.Size(137, 22);
            miAdd.Text = "&Add";
            miAdd.Click += new System.EventHandler(this.OnAddClick);
            // 
            // miClone
            // 
            miClone.Name = "miClone";
            miClone.Size = new System.Drawing.Size(137, 22);
            miClone.Text = "&Clone";
            miClone.Click += new System.EventHandler(this.OnCloneClick);
            // 
            // miRemove
            // 
            miRemove.Name = "miRemove";
            miRemove.Size = new System.Drawing.Size(137, 22);
            miRemove.Text = "&Remove";
            miRemove.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // miRowContextMenuSeparator
            // 
            miRowContextMenuSeparator.Name = "toolStripMenuItem1";
            miRowContextMenuSeparator.Size = new System.Drawing.Size(134, 6);
            // 
            // miUp
            // 
            miUp.Name = "miUp";
            miUp.Size = new System.Drawing.Size(137, 22);
            miUp.Text = "Shift &Up";
            miUp.Click += new System.EventHandler(this.OnUpClick);
            // 
            // miDown
            // 
            miDown.Name = "miDown";
            miDown.Size = new System.Drawing.Size(137, 22);
            miDown.Text = "Shift &Down";
            miDown.Click += new System.EventHandler(this.OnDownClick);
            // 
            // btnAdd
            // 
            btnAdd.Anchor = AnchorStyles.Bottom;
            btnAdd.Location = new System.Drawing.Point(61, 320);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(75, 23);
            btnAdd.TabIndex = 3;
            btnAdd.Text = "&Add";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new System.EventHandler(this.OnAddClick);
            // 
            // btnRemove
            // 
            btnRemove.Anchor = AnchorStyles.Bottom;
            btnRemove.Location = new System.Drawing.Point(142, 320);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new System.Drawing.Size(75, 23);
            btnRemove.TabIndex = 2;
            btnRemove.Text = "&Remove";
            btnRemove.UseVisualStyleBackColor = true;
            btnRemove.Click += new System.EventHandler(this.OnRemoveClick);
            // 
            // lItems
            // 
            lItems.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
            lItems.Location = new System.Drawing.Point(3, 3);
            lItems.Name = "lItems";
            lItems.Size = new System.Drawing.Size(212, 23);
            lItems.TabIndex = 1;
            lItems.Text = "Items";
            lItems.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnUp
            // 
            btnUp.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnUp.Location = new System.Drawing.Point(221, 3);
            btnUp.Name = "btnUp";
            btnUp.Size = new System.Drawing.Size(24, 23);
            btnUp.TabIndex = 0;
            btnUp.Text = "U";
            btnUp.UseVisualStyleBackColor = true;
            btnUp.Click += new System.EventHandler(this.OnUpClick);
            // 
            // btnDown
            // 
            btnDown.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            btnDown.Location = new System.Drawing.Point(251, 3);
            btnDown.Name = "btnDown";
            btnDown.Size = new System.Drawing.Size(24, 23);
            btnDown.TabIndex = 0;
            btnDown.Text = "D";
            btnDown.UseVisualStyleBackColor = true;
            btnDown.Click += new System.EventHandler(this.OnDownClick);
            // 
            // pg
            // 
            pg.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            pg.Location = new System.Drawing.Point(3, 33);
            pg.Name = "pg";
            pg.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            pg.Size = new System.Drawing.Size(276, 310);
            pg.TabIndex = 2;
            // 
            // lProperties
            // 
            lProperties.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
			| AnchorStyles.Right));
            lProperties.Location = new System.Drawing.Point(3, 3);
            lProperties.Name = "lProperties";
            lProperties.Size = new System.Drawing.Size(276, 23);
            lProperties.TabIndex = 1;
            lProperties.Text = "Selected item\'s properties";
            lProperties.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tmUpdateButtonState
            // 
            tmUpdateButtonState.Interval = 250;
            tmUpdateButtonState.Tick += new System.EventHandler(this.OnUpdateButtonStateTimerTick);
            // 
            // ListEditorFormBase
            // 
            this.AcceptButton = btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(589, 400);
            this.Controls.Add(splitContainer);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.DoubleBuffered = true;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ListEditorFormBase";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "List Editor";
            this.Load += new System.EventHandler(this.OnLoad);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dg).EndInit();
            dgContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
            dgRowContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
