namespace PhotoTestTool2;

public partial class DynamicMaskUIEditorForm
{
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.LinkLabel linkLabel1;
    private System.Windows.Forms.FlowLayoutPanel panelButtons;
    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.CheckBox chkIgnorePsMask;
    private System.Windows.Forms.Button btnShowDependencyGraph;
    private System.Windows.Forms.FlowLayoutPanel panelPositionType;
    private System.Windows.Forms.Label lblPositionType;
    private System.Windows.Forms.ComboBox cboPositionType;
    private System.Windows.Forms.ContextMenuStrip mnuFaceParts;
    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem mnuCopyParams;
    private CustomUI.DataGridViewCenteredComboBoxColumn columnMaskType;
    private System.Windows.Forms.ToolStrip toolStrip1;
    private System.Windows.Forms.ToolStripButton btnUp;
    private System.Windows.Forms.ToolStripButton btnDown;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripButton btnDuplicate;
    private System.Windows.Forms.ToolStripButton btnRemove;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripButton btnOpenDetectionEditor;
    private System.Windows.Forms.DataGridView dataGridView1;
    private System.Windows.Forms.DataGridViewCheckBoxColumn columnLayerSelected;
    private System.Windows.Forms.DataGridViewImageColumn columnThubms;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnName;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnImageIndex;
    private System.Windows.Forms.DataGridViewButtonColumn columnMaskParts;
    private System.Windows.Forms.DataGridViewCheckBoxColumn columnMaskInvert;
    private CustomUI.DataGridViewCenteredComboBoxColumn ColumnMaskBlendType;
    private System.Windows.Forms.DataGridViewCheckBoxColumn columnMaskRequired;
    private System.Windows.Forms.DataGridViewTextBoxColumn columnStub;
    private System.Windows.Forms.ContextMenuStrip mnuMaskSourcesContextMenu;
    private System.Windows.Forms.ToolStripMenuItem mnuContextDuplicate;
    private System.Windows.Forms.ToolStripMenuItem mnuContextRemove;
    private System.Windows.Forms.ToolStripSeparator mnuContextSeparator2;
    private System.Windows.Forms.ToolStripMenuItem mnuContextOpenDetectionEditor;
    private System.Windows.Forms.Label lblCustomOrder;


    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DynamicMaskUIEditorForm));
        this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
        this.linkLabel1 = new System.Windows.Forms.LinkLabel();
        this.dataGridView1 = new System.Windows.Forms.DataGridView();
        this.columnLayerSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.columnThubms = new System.Windows.Forms.DataGridViewImageColumn();
        this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnImageIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnMaskType = new PhotoTestTool2.CustomUI.DataGridViewCenteredComboBoxColumn();
        this.columnMaskParts = new System.Windows.Forms.DataGridViewButtonColumn();
        this.columnMaskInvert = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.ColumnMaskBlendType = new PhotoTestTool2.CustomUI.DataGridViewCenteredComboBoxColumn();
        this.columnMaskRequired = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.columnStub = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.mnuMaskSourcesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.mnuContextDuplicate = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuContextRemove = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuContextSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.mnuContextOpenDetectionEditor = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.btnUp = new System.Windows.Forms.ToolStripButton();
        this.btnDown = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.btnDuplicate = new System.Windows.Forms.ToolStripButton();
        this.btnRemove = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.btnOpenDetectionEditor = new System.Windows.Forms.ToolStripButton();
        this.lblCustomOrder = new System.Windows.Forms.Label();
        this.chkIgnorePsMask = new System.Windows.Forms.CheckBox();
        this.panelPositionType = new System.Windows.Forms.FlowLayoutPanel();
        this.lblPositionType = new System.Windows.Forms.Label();
        this.cboPositionType = new System.Windows.Forms.ComboBox();
        this.btnShowDependencyGraph = new System.Windows.Forms.Button();
        this.panelButtons = new System.Windows.Forms.FlowLayoutPanel();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOk = new System.Windows.Forms.Button();
        this.menuStrip1 = new System.Windows.Forms.MenuStrip();
        this.mnuCopyParams = new System.Windows.Forms.ToolStripMenuItem();
        this.mnuFaceParts = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.tableLayoutPanel1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
        this.mnuMaskSourcesContextMenu.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        this.panelPositionType.SuspendLayout();
        this.panelButtons.SuspendLayout();
        this.menuStrip1.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel1
        // 
        this.tableLayoutPanel1.ColumnCount = 2;
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.Controls.Add(this.linkLabel1, 0, 0);
        this.tableLayoutPanel1.Controls.Add(this.dataGridView1, 1, 1);
        this.tableLayoutPanel1.Controls.Add(this.toolStrip1, 0, 1);
        this.tableLayoutPanel1.Controls.Add(this.lblCustomOrder, 1, 2);
        this.tableLayoutPanel1.Controls.Add(this.chkIgnorePsMask, 1, 3);
        this.tableLayoutPanel1.Controls.Add(this.panelPositionType, 1, 4);
        this.tableLayoutPanel1.Controls.Add(this.btnShowDependencyGraph, 1, 5);
        this.tableLayoutPanel1.Controls.Add(this.panelButtons, 1, 6);
        this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
        this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.tableLayoutPanel1.Name = "tableLayoutPanel1";
        this.tableLayoutPanel1.RowCount = 7;
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.tableLayoutPanel1.Size = new System.Drawing.Size(894, 569);
        this.tableLayoutPanel1.TabIndex = 1;
        // 
        // linkLabel1
        // 
        this.linkLabel1.AutoSize = true;
        this.tableLayoutPanel1.SetColumnSpan(this.linkLabel1, 2);
        this.linkLabel1.LinkArea = new System.Windows.Forms.LinkArea(20, 31);
        this.linkLabel1.Location = new System.Drawing.Point(0, 28);
        this.linkLabel1.Margin = new System.Windows.Forms.Padding(0, 28, 0, 0);
        this.linkLabel1.MaximumSize = new System.Drawing.Size(0, 231);
        this.linkLabel1.Name = "linkLabel1";
        this.linkLabel1.Size = new System.Drawing.Size(466, 21);
        this.linkLabel1.TabIndex = 1;
        this.linkLabel1.TabStop = true;
        this.linkLabel1.Text = "Аннотация. Берется из ресурсов (см. конструктор класса формы). Текст длинный.";
        this.linkLabel1.UseCompatibleTextRendering = true;
        this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
        // 
        // dataGridView1
        // 
        this.dataGridView1.AllowUserToAddRows = false;
        this.dataGridView1.AllowUserToDeleteRows = false;
        this.dataGridView1.AllowUserToResizeRows = false;
        this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.Window;
        this.dataGridView1.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
        this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnLayerSelected,
            this.columnThubms,
            this.columnName,
            this.columnImageIndex,
            this.columnMaskType,
            this.columnMaskParts,
            this.columnMaskInvert,
            this.ColumnMaskBlendType,
            this.columnMaskRequired,
            this.columnStub});
        this.dataGridView1.ContextMenuStrip = this.mnuMaskSourcesContextMenu;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
        this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dataGridView1.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.dataGridView1.Location = new System.Drawing.Point(28, 52);
        this.dataGridView1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.dataGridView1.Name = "dataGridView1";
        this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        this.dataGridView1.RowHeadersWidth = 30;
        this.dataGridView1.RowTemplate.Height = 100;
        this.dataGridView1.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.dataGridView1.Size = new System.Drawing.Size(862, 365);
        this.dataGridView1.TabIndex = 0;
        this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
        this.dataGridView1.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView1_CellPainting);
        this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
        this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
        this.dataGridView1.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dataGridView1_RowStateChanged);
        // 
        // columnLayerSelected
        // 
        this.columnLayerSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.columnLayerSelected.DataPropertyName = "IsSelected";
        this.columnLayerSelected.HeaderText = "";
        this.columnLayerSelected.Name = "columnLayerSelected";
        this.columnLayerSelected.Width = 5;
        // 
        // columnThubms
        // 
        this.columnThubms.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.columnThubms.DataPropertyName = "Thumbnail";
        this.columnThubms.HeaderText = "";
        this.columnThubms.Name = "columnThubms";
        this.columnThubms.Width = 5;
        // 
        // columnName
        // 
        this.columnName.DataPropertyName = "Name";
        this.columnName.HeaderText = "Name";
        this.columnName.Name = "columnName";
        this.columnName.ReadOnly = true;
        this.columnName.Width = 54;
        // 
        // columnImageIndex
        // 
        this.columnImageIndex.DataPropertyName = "ImageIndex";
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        this.columnImageIndex.DefaultCellStyle = dataGridViewCellStyle2;
        this.columnImageIndex.HeaderText = "#Image index";
        this.columnImageIndex.Name = "columnImageIndex";
        // 
        // columnMaskType
        // 
        this.columnMaskType.DataPropertyName = "FilterType";
        dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.columnMaskType.DefaultCellStyle = dataGridViewCellStyle3;
        this.columnMaskType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
        this.columnMaskType.HeaderText = "Mask Type";
        this.columnMaskType.Name = "columnMaskType";
        this.columnMaskType.Width = 120;
        // 
        // columnMaskParts
        // 
        dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.columnMaskParts.DefaultCellStyle = dataGridViewCellStyle4;
        this.columnMaskParts.HeaderText = "Face parts";
        this.columnMaskParts.Name = "columnMaskParts";
        this.columnMaskParts.Text = "Select face parts";
        this.columnMaskParts.UseColumnTextForButtonValue = true;
        // 
        // columnMaskInvert
        // 
        this.columnMaskInvert.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
        this.columnMaskInvert.DataPropertyName = "InvertMask";
        dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        dataGridViewCellStyle5.NullValue = false;
        dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.columnMaskInvert.DefaultCellStyle = dataGridViewCellStyle5;
        this.columnMaskInvert.HeaderText = "Инвертировать маску";
        this.columnMaskInvert.Name = "columnMaskInvert";
        this.columnMaskInvert.Width = 120;
        // 
        // ColumnMaskBlendType
        // 
        this.ColumnMaskBlendType.DataPropertyName = "BlendMode";
        this.ColumnMaskBlendType.HeaderText = "#DynamicMaskEditorBlendModeColumnHeader";
        this.ColumnMaskBlendType.Name = "ColumnMaskBlendType";
        // 
        // columnMaskRequired
        // 
        this.columnMaskRequired.DataPropertyName = "MaskRequired";
        this.columnMaskRequired.HeaderText = "Маска обязательная";
        this.columnMaskRequired.Name = "columnMaskRequired";
        // 
        // columnStub
        // 
        this.columnStub.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
        this.columnStub.HeaderText = "";
        this.columnStub.Name = "columnStub";
        this.columnStub.ReadOnly = true;
        this.columnStub.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        // 
        // mnuMaskSourcesContextMenu
        // 
        this.mnuMaskSourcesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuContextDuplicate,
            this.mnuContextRemove,
            this.mnuContextSeparator2,
            this.mnuContextOpenDetectionEditor});
        this.mnuMaskSourcesContextMenu.Name = "mnuMaskSourcesContextMenu";
        this.mnuMaskSourcesContextMenu.Size = new System.Drawing.Size(266, 92);
        // 
        // mnuContextDuplicate
        // 
        this.mnuContextDuplicate.Name = "mnuContextDuplicate";
        this.mnuContextDuplicate.Size = new System.Drawing.Size(265, 22);
        this.mnuContextDuplicate.Text = "Duplicate";
        this.mnuContextDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
        // 
        // mnuContextRemove
        // 
        this.mnuContextRemove.Name = "mnuContextRemove";
        this.mnuContextRemove.Size = new System.Drawing.Size(265, 22);
        this.mnuContextRemove.Text = "Remove";
        this.mnuContextRemove.Click += new System.EventHandler(this.btnRemove_Click);
        // 
        // mnuContextSeparator2
        // 
        this.mnuContextSeparator2.Name = "mnuContextSeparator2";
        this.mnuContextSeparator2.Size = new System.Drawing.Size(262, 6);
        // 
        // mnuContextOpenDetectionEditor
        // 
        this.mnuContextOpenDetectionEditor.Name = "mnuContextOpenDetectionEditor";
        this.mnuContextOpenDetectionEditor.Size = new System.Drawing.Size(265, 22);
        this.mnuContextOpenDetectionEditor.Text = "Open detection editor";
        this.mnuContextOpenDetectionEditor.Click += new System.EventHandler(this.mnuContextOpenDetectionEditor_Click);
        // 
        // toolStrip1
        // 
        this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Left;
        this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnUp,
            this.btnDown,
            this.toolStripSeparator1,
            this.btnDuplicate,
            this.btnRemove,
            this.toolStripSeparator2,
            this.btnOpenDetectionEditor});
        this.toolStrip1.Location = new System.Drawing.Point(0, 49);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new System.Drawing.Size(24, 371);
        this.toolStrip1.TabIndex = 3;
        this.toolStrip1.Text = "toolStrip1";
        // 
        // btnUp
        // 
        this.btnUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnUp.Image = ((System.Drawing.Image)(resources.GetObject("btnUp.Image")));
        this.btnUp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnUp.Name = "btnUp";
        this.btnUp.Size = new System.Drawing.Size(21, 19);
        this.btnUp.Text = "⇑";
        this.btnUp.Click += new System.EventHandler(this.btnMoveUp_Click);
        // 
        // btnDown
        // 
        this.btnDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnDown.Image = ((System.Drawing.Image)(resources.GetObject("btnDown.Image")));
        this.btnDown.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnDown.Name = "btnDown";
        this.btnDown.Size = new System.Drawing.Size(21, 19);
        this.btnDown.Text = "⇓";
        this.btnDown.Click += new System.EventHandler(this.btnMoveDown_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
        // 
        // btnDuplicate
        // 
        this.btnDuplicate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("btnDuplicate.Image")));
        this.btnDuplicate.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnDuplicate.Name = "btnDuplicate";
        this.btnDuplicate.Size = new System.Drawing.Size(21, 19);
        this.btnDuplicate.Text = "📑";
        this.btnDuplicate.Click += new System.EventHandler(this.btnDuplicate_Click);
        // 
        // btnRemove
        // 
        this.btnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
        this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnRemove.Name = "btnRemove";
        this.btnRemove.Size = new System.Drawing.Size(21, 19);
        this.btnRemove.Text = "❌";
        this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(21, 6);
        // 
        // btnOpenDetectionEditor
        // 
        this.btnOpenDetectionEditor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.btnOpenDetectionEditor.Image = ((System.Drawing.Image)(resources.GetObject("btnOpenDetectionEditor.Image")));
        this.btnOpenDetectionEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.btnOpenDetectionEditor.Name = "btnOpenDetectionEditor";
        this.btnOpenDetectionEditor.Size = new System.Drawing.Size(21, 19);
        this.btnOpenDetectionEditor.Text = "⚙";
        this.btnOpenDetectionEditor.Click += new System.EventHandler(this.btnOpenDetectionEditor_Click);
        // 
        // lblCustomOrder
        // 
        this.lblCustomOrder.AutoSize = true;
        this.lblCustomOrder.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lblCustomOrder.Location = new System.Drawing.Point(27, 420);
        this.lblCustomOrder.Name = "lblCustomOrder";
        this.lblCustomOrder.Size = new System.Drawing.Size(864, 15);
        this.lblCustomOrder.TabIndex = 4;
        this.lblCustomOrder.Text = "Внимание! Нестандартный порядок слоев в списке!";
        this.lblCustomOrder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.lblCustomOrder.Visible = false;
        // 
        // chkIgnorePsMask
        // 
        this.chkIgnorePsMask.AutoSize = true;
        this.chkIgnorePsMask.Location = new System.Drawing.Point(28, 438);
        this.chkIgnorePsMask.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.chkIgnorePsMask.Name = "chkIgnorePsMask";
        this.chkIgnorePsMask.Size = new System.Drawing.Size(299, 19);
        this.chkIgnorePsMask.TabIndex = 5;
        this.chkIgnorePsMask.Text = "Игнорировать маску слоя, заданную в Photoshop";
        this.chkIgnorePsMask.UseVisualStyleBackColor = true;
        // 
        // panelPositionType
        // 
        this.panelPositionType.AutoSize = true;
        this.panelPositionType.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.panelPositionType.Controls.Add(this.lblPositionType);
        this.panelPositionType.Controls.Add(this.cboPositionType);
        this.panelPositionType.Location = new System.Drawing.Point(28, 463);
        this.panelPositionType.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.panelPositionType.Name = "panelPositionType";
        this.panelPositionType.Size = new System.Drawing.Size(234, 29);
        this.panelPositionType.TabIndex = 7;
        this.panelPositionType.Visible = false;
        // 
        // lblPositionType
        // 
        this.lblPositionType.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.lblPositionType.AutoSize = true;
        this.lblPositionType.Location = new System.Drawing.Point(4, 7);
        this.lblPositionType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        this.lblPositionType.Name = "lblPositionType";
        this.lblPositionType.Size = new System.Drawing.Size(78, 15);
        this.lblPositionType.TabIndex = 0;
        this.lblPositionType.Text = "Тип позиции";
        // 
        // cboPositionType
        // 
        this.cboPositionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboPositionType.FormattingEnabled = true;
        this.cboPositionType.Location = new System.Drawing.Point(90, 3);
        this.cboPositionType.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.cboPositionType.Name = "cboPositionType";
        this.cboPositionType.Size = new System.Drawing.Size(140, 23);
        this.cboPositionType.TabIndex = 1;
        // 
        // btnShowDependencyGraph
        // 
        this.btnShowDependencyGraph.Location = new System.Drawing.Point(28, 498);
        this.btnShowDependencyGraph.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.btnShowDependencyGraph.Name = "btnShowDependencyGraph";
        this.btnShowDependencyGraph.Size = new System.Drawing.Size(295, 27);
        this.btnShowDependencyGraph.TabIndex = 6;
        this.btnShowDependencyGraph.Text = "Показать граф зависимостей";
        this.btnShowDependencyGraph.UseVisualStyleBackColor = true;
        this.btnShowDependencyGraph.Visible = false;
        this.btnShowDependencyGraph.Click += new System.EventHandler(this.btnShowDependencyGraph_Click);
        // 
        // panelButtons
        // 
        this.panelButtons.AutoSize = true;
        this.panelButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.panelButtons.Controls.Add(this.btnCancel);
        this.panelButtons.Controls.Add(this.btnOk);
        this.panelButtons.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelButtons.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
        this.panelButtons.Location = new System.Drawing.Point(28, 531);
        this.panelButtons.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.panelButtons.Name = "panelButtons";
        this.panelButtons.Size = new System.Drawing.Size(862, 35);
        this.panelButtons.TabIndex = 4;
        // 
        // btnCancel
        // 
        this.btnCancel.AutoSize = true;
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(770, 3);
        this.btnCancel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(88, 29);
        this.btnCancel.TabIndex = 3;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnOk
        // 
        this.btnOk.AutoSize = true;
        this.btnOk.Location = new System.Drawing.Point(674, 3);
        this.btnOk.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(88, 29);
        this.btnOk.TabIndex = 4;
        this.btnOk.Text = "OK";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // menuStrip1
        // 
        this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCopyParams});
        this.menuStrip1.Location = new System.Drawing.Point(0, 0);
        this.menuStrip1.Name = "menuStrip1";
        this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
        this.menuStrip1.Size = new System.Drawing.Size(894, 24);
        this.menuStrip1.TabIndex = 2;
        this.menuStrip1.Text = "menuStrip1";
        // 
        // mnuCopyParams
        // 
        this.mnuCopyParams.Name = "mnuCopyParams";
        this.mnuCopyParams.Size = new System.Drawing.Size(161, 20);
        this.mnuCopyParams.Text = "Копировать параметры....";
        // 
        // mnuFaceParts
        // 
        this.mnuFaceParts.Name = "mnuFaceParts";
        this.mnuFaceParts.Size = new System.Drawing.Size(61, 4);
        this.mnuFaceParts.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.mnuFaceParts_Closing);
        this.mnuFaceParts.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnuFaceParts_ItemClicked);
        // 
        // DynamicMaskUIEditorForm
        // 
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(894, 569);
        this.Controls.Add(this.menuStrip1);
        this.Controls.Add(this.tableLayoutPanel1);
        this.GoogleAnalyticsScreenName = "DynamicMaskEditor";
        this.MainMenuStrip = this.menuStrip1;
        this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(347, 594);
        this.Name = "DynamicMaskUIEditorForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Редактор динамических масок";
        this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        this.Load += new System.EventHandler(this.Form1_Load);
        this.tableLayoutPanel1.ResumeLayout(false);
        this.tableLayoutPanel1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
        this.mnuMaskSourcesContextMenu.ResumeLayout(false);
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        this.panelPositionType.ResumeLayout(false);
        this.panelPositionType.PerformLayout();
        this.panelButtons.ResumeLayout(false);
        this.panelButtons.PerformLayout();
        this.menuStrip1.ResumeLayout(false);
        this.menuStrip1.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
