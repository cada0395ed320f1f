namespace Excel4Cytetia {
    partial class QueryControl {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryControl));
            this.grpRecursive = new System.Windows.Forms.GroupBox();
            this.grpRecursiveRoot = new System.Windows.Forms.GroupBox();
            this.btnSearchRootItem = new System.Windows.Forms.Button();
            this.lblRootItem = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.chkRecursive = new System.Windows.Forms.CheckBox();
            this.cbTargetDurationUnit = new System.Windows.Forms.ComboBox();
            this.cbIgnoreTimePart = new System.Windows.Forms.CheckBox();
            this.cbConvertDuration = new System.Windows.Forms.CheckBox();
            this.grpOrders = new System.Windows.Forms.GroupBox();
            this.chkAscending = new System.Windows.Forms.CheckBox();
            this.cbOrderBy = new ExcelCytetia.Logic.MyComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.AccountName = new System.Windows.Forms.ColumnHeader();
            this.UserName = new System.Windows.Forms.ColumnHeader();
            this.cbUseOrgTimezone = new System.Windows.Forms.CheckBox();
            this.cbAppend = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.cbRefreshOnOpen = new System.Windows.Forms.CheckBox();
            this.lblMaxNoOfFields = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSql = new System.Windows.Forms.Button();
            this.nudMaxItems = new System.Windows.Forms.NumericUpDown();
            this.lblMaxItems = new System.Windows.Forms.Label();
            this.lblItemsCount = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Inactive = new System.Windows.Forms.ColumnHeader();
            this.tbFilter = new System.Windows.Forms.TextBox();
            this.btnAllLeft = new System.Windows.Forms.Button();
            this.btnAllRight = new System.Windows.Forms.Button();
            this.btnLeft = new System.Windows.Forms.Button();
            this.btnRight = new System.Windows.Forms.Button();
            this.tvSelectedFields = new System.Windows.Forms.TreeView();
            this.tvFields = new System.Windows.Forms.TreeView();
            this.lbTypeTypes = new System.Windows.Forms.ComboBox();
            this.cbAllFields = new System.Windows.Forms.CheckBox();
            this.btnAddConditionNode = new System.Windows.Forms.Button();
            this.tvConditions = new System.Windows.Forms.TreeView();
            this.btnRemoveCondition = new System.Windows.Forms.Button();
            this.rbOR = new System.Windows.Forms.RadioButton();
            this.rbAnd = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.tmrSearchField = new System.Windows.Forms.Timer(this.components);
            this.btnDownAllTheWay = new System.Windows.Forms.Button();
            this.btnUpAllTheWay = new System.Windows.Forms.Button();
            this.btnConditionDown = new System.Windows.Forms.Button();
            this.btnConditonUp = new System.Windows.Forms.Button();
            this.btnDown = new System.Windows.Forms.Button();
            this.btnUp = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pctCondition = new System.Windows.Forms.PictureBox();
            this.pctFields = new System.Windows.Forms.PictureBox();
            this.cbEntityTypes = new ExcelCytetia.Logic.MyComboBox();
            this.ucCE1 = new Excel4Cytetia.Logic.ConditionEditor();
            this.grpRecursive.SuspendLayout();
            this.grpRecursiveRoot.SuspendLayout();
            this.grpOrders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxItems)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCondition)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctFields)).BeginInit();
            this.SuspendLayout();
            // 
            // grpRecursive
            // 
            this.grpRecursive.Controls.Add(this.grpRecursiveRoot);
            this.grpRecursive.Controls.Add(this.chkRecursive);
            this.grpRecursive.Location = new System.Drawing.Point(360, 8);
            this.grpRecursive.Margin = new System.Windows.Forms.Padding(1);
            this.grpRecursive.Name = "grpRecursive";
            this.grpRecursive.Padding = new System.Windows.Forms.Padding(1);
            this.grpRecursive.Size = new System.Drawing.Size(521, 47);
            this.grpRecursive.TabIndex = 114;
            this.grpRecursive.TabStop = false;
            this.grpRecursive.Text = "Recursive Query";
            this.grpRecursive.Visible = false;
            // 
            // grpRecursiveRoot
            // 
            this.grpRecursiveRoot.Controls.Add(this.btnSearchRootItem);
            this.grpRecursiveRoot.Controls.Add(this.lblRootItem);
            this.grpRecursiveRoot.Controls.Add(this.label12);
            this.grpRecursiveRoot.Location = new System.Drawing.Point(110, 10);
            this.grpRecursiveRoot.Margin = new System.Windows.Forms.Padding(1);
            this.grpRecursiveRoot.Name = "grpRecursiveRoot";
            this.grpRecursiveRoot.Padding = new System.Windows.Forms.Padding(1);
            this.grpRecursiveRoot.Size = new System.Drawing.Size(407, 33);
            this.grpRecursiveRoot.TabIndex = 69;
            this.grpRecursiveRoot.TabStop = false;
            this.grpRecursiveRoot.Visible = false;
            // 
            // btnSearchRootItem
            // 
            this.btnSearchRootItem.Location = new System.Drawing.Point(4, 7);
            this.btnSearchRootItem.Name = "btnSearchRootItem";
            this.btnSearchRootItem.Size = new System.Drawing.Size(54, 24);
            this.btnSearchRootItem.TabIndex = 68;
            this.btnSearchRootItem.Text = "Search";
            this.btnSearchRootItem.UseVisualStyleBackColor = true;
            this.btnSearchRootItem.Click += new System.EventHandler(this.btnSearchRootItem_Click);
            // 
            // lblRootItem
            // 
            this.lblRootItem.AutoSize = true;
            this.lblRootItem.Location = new System.Drawing.Point(122, 13);
            this.lblRootItem.Name = "lblRootItem";
            this.lblRootItem.Size = new System.Drawing.Size(53, 13);
            this.lblRootItem.TabIndex = 67;
            this.lblRootItem.Text = "(root item)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(63, 13);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 13);
            this.label12.TabIndex = 66;
            this.label12.Text = "Root Item";
            // 
            // chkRecursive
            // 
            this.chkRecursive.AutoSize = true;
            this.chkRecursive.Location = new System.Drawing.Point(4, 24);
            this.chkRecursive.Name = "chkRecursive";
            this.chkRecursive.Size = new System.Drawing.Size(74, 17);
            this.chkRecursive.TabIndex = 65;
            this.chkRecursive.Text = "Recursive";
            this.chkRecursive.UseVisualStyleBackColor = true;
            this.chkRecursive.CheckedChanged += new System.EventHandler(this.chkRecursive_CheckedChanged);
            // 
            // cbTargetDurationUnit
            // 
            this.cbTargetDurationUnit.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbTargetDurationUnit.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbTargetDurationUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetDurationUnit.FormattingEnabled = true;
            this.cbTargetDurationUnit.Location = new System.Drawing.Point(200, 531);
            this.cbTargetDurationUnit.Name = "cbTargetDurationUnit";
            this.cbTargetDurationUnit.Size = new System.Drawing.Size(124, 21);
            this.cbTargetDurationUnit.TabIndex = 112;
            // 
            // cbIgnoreTimePart
            // 
            this.cbIgnoreTimePart.AutoSize = true;
            this.cbIgnoreTimePart.Location = new System.Drawing.Point(21, 559);
            this.cbIgnoreTimePart.Name = "cbIgnoreTimePart";
            this.cbIgnoreTimePart.Size = new System.Drawing.Size(186, 17);
            this.cbIgnoreTimePart.TabIndex = 111;
            this.cbIgnoreTimePart.Text = "Ignore time part of date/time fields";
            this.cbIgnoreTimePart.UseVisualStyleBackColor = true;
            // 
            // cbConvertDuration
            // 
            this.cbConvertDuration.AutoSize = true;
            this.cbConvertDuration.Location = new System.Drawing.Point(21, 536);
            this.cbConvertDuration.Name = "cbConvertDuration";
            this.cbConvertDuration.Size = new System.Drawing.Size(156, 17);
            this.cbConvertDuration.TabIndex = 110;
            this.cbConvertDuration.Text = "Convert all duration fields to";
            this.cbConvertDuration.UseVisualStyleBackColor = true;
            this.cbConvertDuration.Click += new System.EventHandler(this.cbConvertDuration_CheckedChanged);
            // 
            // grpOrders
            // 
            this.grpOrders.AutoSize = true;
            this.grpOrders.Controls.Add(this.chkAscending);
            this.grpOrders.Controls.Add(this.cbOrderBy);
            this.grpOrders.Controls.Add(this.label5);
            this.grpOrders.Location = new System.Drawing.Point(399, 467);
            this.grpOrders.Name = "grpOrders";
            this.grpOrders.Size = new System.Drawing.Size(403, 60);
            this.grpOrders.TabIndex = 115;
            this.grpOrders.TabStop = false;
            this.grpOrders.Text = "Sorting";
            // 
            // chkAscending
            // 
            this.chkAscending.AutoSize = true;
            this.chkAscending.Checked = true;
            this.chkAscending.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAscending.Location = new System.Drawing.Point(203, 23);
            this.chkAscending.Name = "chkAscending";
            this.chkAscending.Size = new System.Drawing.Size(76, 17);
            this.chkAscending.TabIndex = 18;
            this.chkAscending.Text = "Ascending";
            this.chkAscending.UseVisualStyleBackColor = true;
            // 
            // cbOrderBy
            // 
            this.cbOrderBy.FormattingEnabled = true;
            this.cbOrderBy.Location = new System.Drawing.Point(59, 20);
            this.cbOrderBy.Name = "cbOrderBy";
            this.cbOrderBy.Size = new System.Drawing.Size(138, 21);
            this.cbOrderBy.Sorted = true;
            this.cbOrderBy.TabIndex = 17;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 25);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(47, 13);
            this.label5.TabIndex = 16;
            this.label5.Text = "&Order by";
            // 
            // AccountName
            // 
            this.AccountName.Text = "Account Name";
            this.AccountName.Width = 129;
            // 
            // UserName
            // 
            this.UserName.Text = "User Name";
            this.UserName.Width = 168;
            // 
            // cbUseOrgTimezone
            // 
            this.cbUseOrgTimezone.AutoSize = true;
            this.cbUseOrgTimezone.Location = new System.Drawing.Point(21, 582);
            this.cbUseOrgTimezone.Name = "cbUseOrgTimezone";
            this.cbUseOrgTimezone.Size = new System.Drawing.Size(200, 17);
            this.cbUseOrgTimezone.TabIndex = 113;
            this.cbUseOrgTimezone.Text = "Date/time in organizational time zone";
            this.cbUseOrgTimezone.UseVisualStyleBackColor = true;
            this.cbUseOrgTimezone.CheckedChanged += new System.EventHandler(this.cbUseOrgTimezone_CheckedChanged);
            // 
            // cbAppend
            // 
            this.cbAppend.AutoSize = true;
            this.cbAppend.Enabled = false;
            this.cbAppend.Location = new System.Drawing.Point(21, 628);
            this.cbAppend.Name = "cbAppend";
            this.cbAppend.Size = new System.Drawing.Size(146, 17);
            this.cbAppend.TabIndex = 109;
            this.cbAppend.Text = "Append to existing results";
            this.cbAppend.UseVisualStyleBackColor = true;
            this.cbAppend.CheckedChanged += new System.EventHandler(this.cbAppend_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 520);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 13);
            this.label11.TabIndex = 108;
            this.label11.Text = "Results Handling:";
            // 
            // cbRefreshOnOpen
            // 
            this.cbRefreshOnOpen.AutoSize = true;
            this.cbRefreshOnOpen.Location = new System.Drawing.Point(21, 605);
            this.cbRefreshOnOpen.Name = "cbRefreshOnOpen";
            this.cbRefreshOnOpen.Size = new System.Drawing.Size(232, 17);
            this.cbRefreshOnOpen.TabIndex = 107;
            this.cbRefreshOnOpen.Text = "Auto-refresh results when loading workbook";
            this.cbRefreshOnOpen.UseVisualStyleBackColor = true;
            // 
            // lblMaxNoOfFields
            // 
            this.lblMaxNoOfFields.AutoSize = true;
            this.lblMaxNoOfFields.Location = new System.Drawing.Point(344, 300);
            this.lblMaxNoOfFields.Name = "lblMaxNoOfFields";
            this.lblMaxNoOfFields.Size = new System.Drawing.Size(128, 13);
            this.lblMaxNoOfFields.TabIndex = 101;
            this.lblMaxNoOfFields.Text = "Max number of fields = 24";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(321, 491);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 100;
            this.label4.Text = "(Max = 5,000)";
            // 
            // btnSql
            // 
            this.btnSql.Location = new System.Drawing.Point(215, 79);
            this.btnSql.Name = "btnSql";
            this.btnSql.Size = new System.Drawing.Size(126, 23);
            this.btnSql.TabIndex = 98;
            this.btnSql.Text = "Show Sql Equivalent";
            this.btnSql.UseVisualStyleBackColor = true;
            this.btnSql.Click += new System.EventHandler(this.btnSql_Click);
            // 
            // nudMaxItems
            // 
            this.nudMaxItems.Location = new System.Drawing.Point(265, 489);
            this.nudMaxItems.Maximum = new decimal(new int[] { 30000, 0, 0, 0 });
            this.nudMaxItems.Name = "nudMaxItems";
            this.nudMaxItems.Size = new System.Drawing.Size(50, 20);
            this.nudMaxItems.TabIndex = 95;
            this.nudMaxItems.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nudMaxItems.Leave += new System.EventHandler(this.nudMaxItems_Leave);
            // 
            // lblMaxItems
            // 
            this.lblMaxItems.AutoSize = true;
            this.lblMaxItems.Location = new System.Drawing.Point(133, 490);
            this.lblMaxItems.Name = "lblMaxItems";
            this.lblMaxItems.Size = new System.Drawing.Size(126, 13);
            this.lblMaxItems.TabIndex = 94;
            this.lblMaxItems.Text = "Limit the query to the top:";
            // 
            // lblItemsCount
            // 
            this.lblItemsCount.AutoSize = true;
            this.lblItemsCount.Location = new System.Drawing.Point(10, 489);
            this.lblItemsCount.Name = "lblItemsCount";
            this.lblItemsCount.Size = new System.Drawing.Size(86, 13);
            this.lblItemsCount.TabIndex = 92;
            this.lblItemsCount.Text = "Number of items:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(105, 297);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 91;
            this.label6.Text = "Quick search:";
            // 
            // Inactive
            // 
            this.Inactive.Text = "Inactive";
            this.Inactive.Width = 97;
            // 
            // tbFilter
            // 
            this.tbFilter.Location = new System.Drawing.Point(184, 293);
            this.tbFilter.Name = "tbFilter";
            this.tbFilter.Size = new System.Drawing.Size(103, 20);
            this.tbFilter.TabIndex = 90;
            this.tbFilter.TextChanged += new System.EventHandler(this.tbFilter_TextChanged);
            // 
            // btnAllLeft
            // 
            this.btnAllLeft.Location = new System.Drawing.Point(293, 417);
            this.btnAllLeft.Name = "btnAllLeft";
            this.btnAllLeft.Size = new System.Drawing.Size(45, 25);
            this.btnAllLeft.TabIndex = 87;
            this.btnAllLeft.Text = "<<";
            this.btnAllLeft.UseVisualStyleBackColor = true;
            this.btnAllLeft.Click += new System.EventHandler(this.btnAllLeft_Click);
            // 
            // btnAllRight
            // 
            this.btnAllRight.Location = new System.Drawing.Point(293, 388);
            this.btnAllRight.Name = "btnAllRight";
            this.btnAllRight.Size = new System.Drawing.Size(45, 25);
            this.btnAllRight.TabIndex = 86;
            this.btnAllRight.Text = ">>";
            this.btnAllRight.UseVisualStyleBackColor = true;
            this.btnAllRight.Click += new System.EventHandler(this.btnAllRight_Click);
            // 
            // btnLeft
            // 
            this.btnLeft.Location = new System.Drawing.Point(293, 359);
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Size = new System.Drawing.Size(45, 25);
            this.btnLeft.TabIndex = 85;
            this.btnLeft.Text = "<";
            this.btnLeft.UseVisualStyleBackColor = true;
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRight
            // 
            this.btnRight.Location = new System.Drawing.Point(293, 330);
            this.btnRight.Name = "btnRight";
            this.btnRight.Size = new System.Drawing.Size(45, 25);
            this.btnRight.TabIndex = 84;
            this.btnRight.Text = ">";
            this.btnRight.UseVisualStyleBackColor = true;
            this.btnRight.Click += new System.EventHandler(this.btnRight_Click);
            // 
            // tvSelectedFields
            // 
            this.tvSelectedFields.CheckBoxes = true;
            this.tvSelectedFields.Location = new System.Drawing.Point(344, 319);
            this.tvSelectedFields.Name = "tvSelectedFields";
            this.tvSelectedFields.Size = new System.Drawing.Size(248, 134);
            this.tvSelectedFields.TabIndex = 83;
            this.tvSelectedFields.DoubleClick += new System.EventHandler(this.tvFields_DoubleClick);
            // 
            // tvFields
            // 
            this.tvFields.CheckBoxes = true;
            this.tvFields.Indent = 19;
            this.tvFields.Location = new System.Drawing.Point(13, 319);
            this.tvFields.Name = "tvFields";
            this.tvFields.Size = new System.Drawing.Size(274, 134);
            this.tvFields.TabIndex = 81;
            this.tvFields.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFields_BeforeCheck);
            this.tvFields.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvFields_BeforeExpand);
            this.tvFields.DoubleClick += new System.EventHandler(this.tvFields_DoubleClick);
            // 
            // lbTypeTypes
            // 
            this.lbTypeTypes.FormattingEnabled = true;
            this.lbTypeTypes.Location = new System.Drawing.Point(12, 30);
            this.lbTypeTypes.Name = "lbTypeTypes";
            this.lbTypeTypes.Size = new System.Drawing.Size(165, 21);
            this.lbTypeTypes.TabIndex = 80;
            this.lbTypeTypes.SelectionChangeCommitted += new System.EventHandler(this.lbTypeTypes_SelectedIndexChanged);
            // 
            // cbAllFields
            // 
            this.cbAllFields.AutoSize = true;
            this.cbAllFields.Location = new System.Drawing.Point(13, 296);
            this.cbAllFields.Name = "cbAllFields";
            this.cbAllFields.Size = new System.Drawing.Size(70, 17);
            this.cbAllFields.TabIndex = 79;
            this.cbAllFields.Text = "Select All";
            this.cbAllFields.UseVisualStyleBackColor = true;
            this.cbAllFields.CheckedChanged += new System.EventHandler(this.cbAllFields_CheckedChanged);
            // 
            // btnAddConditionNode
            // 
            this.btnAddConditionNode.Location = new System.Drawing.Point(133, 80);
            this.btnAddConditionNode.Name = "btnAddConditionNode";
            this.btnAddConditionNode.Size = new System.Drawing.Size(75, 23);
            this.btnAddConditionNode.TabIndex = 77;
            this.btnAddConditionNode.Text = "Add and/or";
            this.btnAddConditionNode.UseVisualStyleBackColor = true;
            this.btnAddConditionNode.Click += new System.EventHandler(this.btnAddConditionNode_Click);
            // 
            // tvConditions
            // 
            this.tvConditions.CheckBoxes = true;
            this.tvConditions.HideSelection = false;
            this.tvConditions.Location = new System.Drawing.Point(12, 143);
            this.tvConditions.Name = "tvConditions";
            this.tvConditions.ShowNodeToolTips = true;
            this.tvConditions.Size = new System.Drawing.Size(579, 118);
            this.tvConditions.TabIndex = 76;
            this.tvConditions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvConditions_AfterSelect);
            // 
            // btnRemoveCondition
            // 
            this.btnRemoveCondition.Location = new System.Drawing.Point(595, 205);
            this.btnRemoveCondition.Name = "btnRemoveCondition";
            this.btnRemoveCondition.Size = new System.Drawing.Size(70, 28);
            this.btnRemoveCondition.TabIndex = 72;
            this.btnRemoveCondition.Text = "Re&move";
            this.btnRemoveCondition.UseVisualStyleBackColor = true;
            this.btnRemoveCondition.Click += new System.EventHandler(this.btnRemoveCondition_Click);
            // 
            // rbOR
            // 
            this.rbOR.AutoSize = true;
            this.rbOR.Location = new System.Drawing.Point(66, 80);
            this.rbOR.Name = "rbOR";
            this.rbOR.Size = new System.Drawing.Size(41, 17);
            this.rbOR.TabIndex = 74;
            this.rbOR.Text = "&OR";
            this.rbOR.UseVisualStyleBackColor = true;
            // 
            // rbAnd
            // 
            this.rbAnd.AutoSize = true;
            this.rbAnd.Checked = true;
            this.rbAnd.Location = new System.Drawing.Point(12, 80);
            this.rbAnd.Name = "rbAnd";
            this.rbAnd.Size = new System.Drawing.Size(48, 17);
            this.rbAnd.TabIndex = 73;
            this.rbAnd.TabStop = true;
            this.rbAnd.Text = "A&ND";
            this.rbAnd.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 13);
            this.label2.TabIndex = 71;
            this.label2.Text = "Define Filter Conditions:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 70;
            this.label1.Text = "Select Item type:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(9, 274);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(174, 13);
            this.label9.TabIndex = 103;
            this.label9.Text = "Select fields to display in the Query:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 467);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(132, 13);
            this.label10.TabIndex = 104;
            this.label10.Text = "Limit the number of results:";
            // 
            // tmrSearchField
            // 
            this.tmrSearchField.Interval = 500;
            this.tmrSearchField.Tick += new System.EventHandler(this.RebuildFieldsTree);
            // 
            // btnDownAllTheWay
            // 
            this.btnDownAllTheWay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDownAllTheWay.BackgroundImage")));
            this.btnDownAllTheWay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDownAllTheWay.Location = new System.Drawing.Point(598, 417);
            this.btnDownAllTheWay.Name = "btnDownAllTheWay";
            this.btnDownAllTheWay.Size = new System.Drawing.Size(29, 25);
            this.btnDownAllTheWay.TabIndex = 106;
            this.btnDownAllTheWay.UseVisualStyleBackColor = true;
            this.btnDownAllTheWay.Click += new System.EventHandler(this.btnDownAllTheWay_Click);
            // 
            // btnUpAllTheWay
            // 
            this.btnUpAllTheWay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUpAllTheWay.BackgroundImage")));
            this.btnUpAllTheWay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnUpAllTheWay.Location = new System.Drawing.Point(598, 328);
            this.btnUpAllTheWay.Name = "btnUpAllTheWay";
            this.btnUpAllTheWay.Size = new System.Drawing.Size(29, 25);
            this.btnUpAllTheWay.TabIndex = 105;
            this.btnUpAllTheWay.UseVisualStyleBackColor = true;
            this.btnUpAllTheWay.Click += new System.EventHandler(this.btnUpAllTheWay_Click);
            // 
            // btnConditionDown
            // 
            this.btnConditionDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConditionDown.BackgroundImage")));
            this.btnConditionDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnConditionDown.Location = new System.Drawing.Point(595, 174);
            this.btnConditionDown.Name = "btnConditionDown";
            this.btnConditionDown.Size = new System.Drawing.Size(29, 25);
            this.btnConditionDown.TabIndex = 97;
            this.btnConditionDown.UseVisualStyleBackColor = true;
            this.btnConditionDown.Click += new System.EventHandler(this.btnConditionDown_Click);
            // 
            // btnConditonUp
            // 
            this.btnConditonUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnConditonUp.BackgroundImage")));
            this.btnConditonUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnConditonUp.Location = new System.Drawing.Point(595, 143);
            this.btnConditonUp.Name = "btnConditonUp";
            this.btnConditonUp.Size = new System.Drawing.Size(29, 25);
            this.btnConditonUp.TabIndex = 96;
            this.btnConditonUp.UseVisualStyleBackColor = true;
            this.btnConditonUp.Click += new System.EventHandler(this.btnConditonUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDown.BackgroundImage")));
            this.btnDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnDown.Location = new System.Drawing.Point(598, 388);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(29, 25);
            this.btnDown.TabIndex = 89;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnUp.BackgroundImage")));
            this.btnUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnUp.Location = new System.Drawing.Point(598, 359);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(29, 25);
            this.btnUp.TabIndex = 88;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // pctCondition
            // 
            this.pctCondition.Image = global::Excel4Cytetia.Properties.Resources.qm;
            this.pctCondition.Location = new System.Drawing.Point(674, 143);
            this.pctCondition.Name = "pctCondition";
            this.pctCondition.Size = new System.Drawing.Size(16, 16);
            this.pctCondition.TabIndex = 116;
            this.pctCondition.TabStop = false;
            this.pctCondition.MouseLeave += new System.EventHandler(this.pctCondition_MouseLeave);
            this.pctCondition.MouseHover += new System.EventHandler(this.pctCondition_MouseHover);
            // 
            // pctFields
            // 
            this.pctFields.Image = global::Excel4Cytetia.Properties.Resources.qm;
            this.pctFields.Location = new System.Drawing.Point(674, 328);
            this.pctFields.Name = "pctFields";
            this.pctFields.Size = new System.Drawing.Size(16, 16);
            this.pctFields.TabIndex = 117;
            this.pctFields.TabStop = false;
            this.pctFields.MouseLeave += new System.EventHandler(this.pctFields_MouseLeave);
            this.pctFields.MouseHover += new System.EventHandler(this.pctFields_MouseHover);
            // 
            // cbEntityTypes
            // 
            this.cbEntityTypes.FormattingEnabled = true;
            this.cbEntityTypes.Location = new System.Drawing.Point(187, 30);
            this.cbEntityTypes.Name = "cbEntityTypes";
            this.cbEntityTypes.Size = new System.Drawing.Size(167, 21);
            this.cbEntityTypes.TabIndex = 99;
            this.cbEntityTypes.SelectionChangeCommitted += new System.EventHandler(this.lbEntityTypes_SelectedIndexChanged);
            // 
            // ucCE1
            // 
            this.ucCE1.AutoSize = true;
            this.ucCE1.BackColor = System.Drawing.Color.Transparent;
            this.ucCE1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.ucCE1.Location = new System.Drawing.Point(12, 47);
            this.ucCE1.Name = "ucCE1";
            this.ucCE1.Size = new System.Drawing.Size(962, 90);
            this.ucCE1.TabIndex = 93;
            this.ucCE1.useOrgTimezone = false;
            this.ucCE1.Visible = false;
            this.ucCE1.ConditionAdded += new Excel4Cytetia.Logic.ConditionEditor.DataDelegate<Excel4Cytetia.CytetiaSvc.ICondition>(this.ConditionAddedHandler);
            this.ucCE1.ConditionUpdated += new Excel4Cytetia.Logic.ConditionEditor.DataDelegate<Excel4Cytetia.CytetiaSvc.ICondition>(this.ConditionUpdatedHandler);
            // 
            // QueryControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.pctFields);
            this.Controls.Add(this.pctCondition);
            this.Controls.Add(this.grpRecursive);
            this.Controls.Add(this.cbTargetDurationUnit);
            this.Controls.Add(this.cbIgnoreTimePart);
            this.Controls.Add(this.cbConvertDuration);
            this.Controls.Add(this.grpOrders);
            this.Controls.Add(this.cbUseOrgTimezone);
            this.Controls.Add(this.cbAppend);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cbRefreshOnOpen);
            this.Controls.Add(this.btnDownAllTheWay);
            this.Controls.Add(this.btnUpAllTheWay);
            this.Controls.Add(this.lblMaxNoOfFields);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbEntityTypes);
            this.Controls.Add(this.btnSql);
            this.Controls.Add(this.btnConditionDown);
            this.Controls.Add(this.btnConditonUp);
            this.Controls.Add(this.nudMaxItems);
            this.Controls.Add(this.lblMaxItems);
            this.Controls.Add(this.lblItemsCount);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.tbFilter);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.btnAllLeft);
            this.Controls.Add(this.btnAllRight);
            this.Controls.Add(this.btnLeft);
            this.Controls.Add(this.btnRight);
            this.Controls.Add(this.tvSelectedFields);
            this.Controls.Add(this.tvFields);
            this.Controls.Add(this.lbTypeTypes);
            this.Controls.Add(this.cbAllFields);
            this.Controls.Add(this.btnAddConditionNode);
            this.Controls.Add(this.tvConditions);
            this.Controls.Add(this.btnRemoveCondition);
            this.Controls.Add(this.rbOR);
            this.Controls.Add(this.rbAnd);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.ucCE1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QueryControl";
            this.Size = new System.Drawing.Size(977, 666);
            this.grpRecursive.ResumeLayout(false);
            this.grpRecursive.PerformLayout();
            this.grpRecursiveRoot.ResumeLayout(false);
            this.grpRecursiveRoot.PerformLayout();
            this.grpOrders.ResumeLayout(false);
            this.grpOrders.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxItems)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctCondition)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctFields)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox grpRecursive;
        private System.Windows.Forms.GroupBox grpRecursiveRoot;
        private System.Windows.Forms.Button btnSearchRootItem;
        private System.Windows.Forms.Label lblRootItem;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox chkRecursive;
        private System.Windows.Forms.ComboBox cbTargetDurationUnit;
        private System.Windows.Forms.CheckBox cbIgnoreTimePart;
        private System.Windows.Forms.CheckBox cbConvertDuration;
        private System.Windows.Forms.GroupBox grpOrders;
        private System.Windows.Forms.CheckBox chkAscending;
        private ExcelCytetia.Logic.MyComboBox cbOrderBy;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ColumnHeader AccountName;
        private System.Windows.Forms.ColumnHeader UserName;
        private System.Windows.Forms.CheckBox cbUseOrgTimezone;
        private System.Windows.Forms.CheckBox cbAppend;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox cbRefreshOnOpen;
        private System.Windows.Forms.Button btnDownAllTheWay;
        private System.Windows.Forms.Button btnUpAllTheWay;
        private System.Windows.Forms.Label lblMaxNoOfFields;
        private System.Windows.Forms.Label label4;
        private ExcelCytetia.Logic.MyComboBox cbEntityTypes;
        private System.Windows.Forms.Button btnSql;
        private System.Windows.Forms.Button btnConditionDown;
        private System.Windows.Forms.Button btnConditonUp;
        private System.Windows.Forms.NumericUpDown nudMaxItems;
        private System.Windows.Forms.Label lblMaxItems;
        private System.Windows.Forms.Label lblItemsCount;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader Inactive;
        private System.Windows.Forms.TextBox tbFilter;
        private System.Windows.Forms.Button btnDown;
        private System.Windows.Forms.Button btnUp;
        private System.Windows.Forms.Button btnAllLeft;
        private System.Windows.Forms.Button btnAllRight;
        private System.Windows.Forms.Button btnLeft;
        private System.Windows.Forms.Button btnRight;
        private System.Windows.Forms.TreeView tvSelectedFields;
        private System.Windows.Forms.TreeView tvFields;
        private System.Windows.Forms.ComboBox lbTypeTypes;
        private System.Windows.Forms.CheckBox cbAllFields;
        private System.Windows.Forms.Button btnAddConditionNode;
        private System.Windows.Forms.TreeView tvConditions;
        private System.Windows.Forms.Button btnRemoveCondition;
        private System.Windows.Forms.RadioButton rbOR;
        private System.Windows.Forms.RadioButton rbAnd;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Timer tmrSearchField;
        private Excel4Cytetia.Logic.ConditionEditor ucCE1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.PictureBox pctCondition;
        private System.Windows.Forms.PictureBox pctFields;
    }
}
