/*
 * Lets a user edit a list through a read-only grid and a PropertyGrid, both fed by one
 * BindingSource. Setting List rebinds that source, rebuilds the columns and refreshes the buttons.
 * After that, BindingSource events drive the control: ListChanged renumbers the rows, refreshes
 * the buttons and raises the control's own ListChanged, and PositionChanged moves the property
 * grid to the current item.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DradaVio.FwdSvc2.CommonRuntime.Gui
{
	/// <summary>
	/// Edits a bindable list in place: a grid of the items (columns are the properties marked
	/// [DisplayInListEditor] with a display name, plus a "##" row number), Add, Remove, Shift
	/// Up/Down, and a property grid for the current item. New items get their [DefaultValue]s.
	/// </summary>
	public class ListEditorControl : UserControl
	{
		#region Fields

		/// <summary>
		/// A value that is not an IList is stored as null, so the getter returns null and Add stays
		/// disabled.
		/// </summary>
		IList _list;

		Label lCaption;
		SplitContainer splitContainer;
		Label lItems;
		Button btnUp;
		Button btnDown;
		DataGridView dg;
		Button btnAdd;
		Button btnRemove;
		Label lProperties;
		PropertyGrid pg;
		BindingSource bindingSource;

		#endregion

		public ListEditorControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Raised when the list is replaced or its items change.
		/// </summary>
		public event EventHandler ListChanged;

		public string Caption
		{
			get { return lCaption.Text; }
			set
			{
				lCaption.Text = value;
				lCaption.Visible = !string.IsNullOrEmpty(value);
			}
		}

		public string ListLabel
		{
			get { return lItems.Text; }
			set { lItems.Text = value; }
		}

		public string PropertyGridLabel
		{
			get { return lProperties.Text; }
			set { lProperties.Text = value; }
		}

		/// <summary>
		/// The list edited; a bindable list (IBindingList) of items with public properties.
		/// </summary>
		[Bindable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object List
		{
			get { return _list; }
			set
			{
				// Assigning the same reference again does nothing, so no columns are rebuilt and
				// no ListChanged is raised.
				if (!ReferenceEquals(_list, value))
				{
					_list = value as IList;
					pg.SelectedObject = null;
					dg.Columns.Clear();
					// With no list, the source falls back to the same typeof(object) placeholder
					// that InitializeComponent sets.
					bindingSource.DataSource = (object)_list ?? typeof(object);
					if (_list != null)
						CreateColumns();
					UpdateButtons();
					OnListChanged();
				}
			}
		}

		void OnListChanged()
		{
			EventHandler handler = ListChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		void CreateColumns()
		{
			DataGridViewTextBoxColumn number = new DataGridViewTextBoxColumn();
			number.HeaderText = "##";
			number.Width = 30;
			number.MinimumWidth = 30;
			// Under Fill sizing the tiny weight keeps this column near its 30-pixel minimum, while
			// the property columns (weight 1000) share the rest.
			number.FillWeight = 1e-3f;
			number.ReadOnly = true;
			dg.Columns.Add(number);
			foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(_list))
			{
				DisplayInListEditorAttribute display = (DisplayInListEditorAttribute)property.Attributes[typeof(DisplayInListEditorAttribute)];
				// Properties without the attribute, or with it set to false, get no column but
				// still appear in the property grid.
				if (display != null && display.DisplayInListEditor)
				{
					DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
					column.DataPropertyName = property.Name;
					column.HeaderText = property.DisplayName;
					column.MinimumWidth = 60;
					column.FillWeight = 1000;
					column.ReadOnly = true;
					dg.Columns.Add(column);
				}
			}
			NumberRows();
		}

		void NumberRows()
		{
			// Cell 0 is the number column; with no columns there is no cell to write.
			if (dg.Columns.Count == 0)
				return;
			// Numbers are not stored in the items, so they are rewritten after every change; three
			// rows show 1, 2, 3.
			for (int i = 0; i < dg.Rows.Count; i++)
				dg.Rows[i].Cells[0].Value = i + 1;
		}

		void UpdateButtons()
		{
			int position = bindingSource.Position;
			int count = _list == null ? 0 : _list.Count;
			btnAdd.Enabled = _list != null;
			// Position is -1 when the source is empty. With 3 items at position 2, Remove and Up
			// are on, and Down is off because 2 < 2 fails.
			btnRemove.Enabled = position >= 0 && position < count;
			btnUp.Enabled = position > 0;
			btnDown.Enabled = position >= 0 && position < count - 1;
			pg.Enabled = position >= 0 && position < count;
			pg.SelectedObject = pg.Enabled ? bindingSource.Current : null;
		}

		void OnPositionChanged(object sender, EventArgs e)
		{
			UpdateButtons();
		}

		void OnBindingSourceListChanged(object sender, ListChangedEventArgs e)
		{
			NumberRows();
			UpdateButtons();
			dg.Invalidate();
			OnListChanged();
		}

		void OnAddingNew(object sender, AddingNewEventArgs e)
		{
			// Activator.CreateInstance throws if the list's item type has no public parameterless
			// constructor.
			object item = Activator.CreateInstance(ListBindingHelper.GetListItemType(_list));
			EditableBase.PopulateDefaults(item);
			e.NewObject = item;
		}

		void OnAddClick(object sender, EventArgs e)
		{
			bindingSource.AddNew();
			// The new item is committed first and then selected in the last row, where AddNew
			// appended it.
			bindingSource.EndEdit();
			bindingSource.Position = bindingSource.Count - 1;
		}

		void OnRemoveClick(object sender, EventArgs e)
		{
			bindingSource.RemoveCurrent();
		}

		void OnUpClick(object sender, EventArgs e)
		{
			Move(-1);
		}

		void OnDownClick(object sender, EventArgs e)
		{
			Move(1);
		}

		void Move(int offset)
		{
			int position = bindingSource.Position;
			// Runs only while Up or Down is enabled, so position + offset stays in range. Moving
			// the item at 1 up removes it and reinserts it at 0, then selects 0.
			object item = _list[position];
			_list.RemoveAt(position);
			_list.Insert(position + offset, item);
			bindingSource.Position = position + offset;
		}

		void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			// The PropertyGrid changes the item directly; this redraws its row and raises
			// ListChanged, so the control's ListChanged fires too.
			bindingSource.ResetCurrentItem();
		}

		/// <summary>
		/// Ends with UpdateButtons while there is no list, so every button and the property grid
		/// start disabled.
		/// </summary>
		void InitializeComponent()
		{
			lCaption = new Label();
			splitContainer = new SplitContainer();
			lItems = new Label();
			btnUp = new Button();
			btnDown = new Button();
			dg = new DataGridView();
			btnAdd = new Button();
			btnRemove = new Button();
			lProperties = new Label();
			pg = new PropertyGrid();
			bindingSource = new BindingSource();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			((ISupportInitialize)dg).BeginInit();
			((ISupportInitialize)bindingSource).BeginInit();
			SuspendLayout();
			// lCaption
			lCaption.Dock = DockStyle.Top;
			lCaption.Height = 20;
			lCaption.Visible = false;
			lCaption.Name = "lCaption";
			// splitContainer
			splitContainer.Dock = DockStyle.Fill;
			splitContainer.Name = "splitContainer";
			splitContainer.Panel1.Controls.Add(dg);
			splitContainer.Panel1.Controls.Add(lItems);
			splitContainer.Panel1.Controls.Add(btnUp);
			splitContainer.Panel1.Controls.Add(btnDown);
			splitContainer.Panel1.Controls.Add(btnAdd);
			splitContainer.Panel1.Controls.Add(btnRemove);
			splitContainer.Panel2.Controls.Add(pg);
			splitContainer.Panel2.Controls.Add(lProperties);
			splitContainer.Size = new Size(496, 250);
			splitContainer.SplitterDistance = 248;
			// lItems
			lItems.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lItems.Location = new Point(3, 3);
			lItems.Size = new Size(120, 23);
			lItems.TextAlign = ContentAlignment.MiddleLeft;
			lItems.Text = "Items";
			lItems.Name = "lItems";
			// btnUp
			btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnUp.Location = new Point(126, 3);
			btnUp.Size = new Size(56, 23);
			btnUp.Text = "Up";
			btnUp.Name = "btnUp";
			btnUp.Click += OnUpClick;
			// btnDown
			btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnDown.Location = new Point(186, 3);
			btnDown.Size = new Size(56, 23);
			btnDown.Text = "Down";
			btnDown.Name = "btnDown";
			btnDown.Click += OnDownClick;
			// dg
			dg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dg.Location = new Point(3, 30);
			dg.Size = new Size(242, 188);
			dg.AllowUserToAddRows = false;
			dg.AllowUserToDeleteRows = false;
			dg.AllowUserToResizeRows = false;
			dg.AutoGenerateColumns = false;
			dg.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dg.BackgroundColor = SystemColors.Window;
			dg.MultiSelect = false;
			dg.ReadOnly = true;
			dg.RowHeadersVisible = false;
			dg.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			dg.DataSource = bindingSource;
			dg.Name = "dg";
			// btnAdd
			btnAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnAdd.Location = new Point(3, 222);
			btnAdd.Size = new Size(75, 23);
			btnAdd.Text = "&Add";
			btnAdd.Name = "btnAdd";
			btnAdd.Click += OnAddClick;
			// btnRemove
			btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnRemove.Location = new Point(84, 222);
			btnRemove.Size = new Size(75, 23);
			btnRemove.Text = "&Remove";
			btnRemove.Name = "btnRemove";
			btnRemove.Click += OnRemoveClick;
			// lProperties
			lProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lProperties.Location = new Point(3, 3);
			lProperties.Size = new Size(236, 23);
			lProperties.TextAlign = ContentAlignment.MiddleLeft;
			lProperties.Text = "Selected item's properties";
			lProperties.Name = "lProperties";
			// pg
			pg.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pg.Location = new Point(3, 30);
			pg.Size = new Size(236, 215);
			pg.ToolbarVisible = false;
			pg.HelpVisible = false;
			pg.Enabled = false;
			pg.Name = "pg";
			pg.PropertyValueChanged += OnPropertyValueChanged;
			// bindingSource
			bindingSource.DataSource = typeof(object);
			bindingSource.AddingNew += OnAddingNew;
			bindingSource.PositionChanged += OnPositionChanged;
			bindingSource.ListChanged += OnBindingSourceListChanged;
			// ListEditorControl
			Controls.Add(splitContainer);
			Controls.Add(lCaption);
			Name = "ListEditorControl";
			Size = new Size(496, 250);
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			((ISupportInitialize)dg).EndInit();
			((ISupportInitialize)bindingSource).EndInit();
			ResumeLayout(false);
			UpdateButtons();
		}
	}
}
