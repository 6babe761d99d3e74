/*
 * WinForms property dialogs for loads, stations, power packs and circuits share one base form. The
 * base form stacks labelled fields in a column, with the main and Cancel buttons below them. Each
 * derived dialog adds its fields in its constructor and exposes them through properties that the
 * caller fills before showing and reads afterwards. On the main button, each dialog copies its
 * values into static fields of frmMenuPpal. Each constructor sets its frmMenuPpal cancel flag to
 * true, and only a successful Store clears it. The flag therefore stays true after Cancel or a
 * refused field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALROREX
{
	/// <summary>
	/// The layout the property dialogs share: a column of labelled fields, the first one the name, and the main and
	/// Cancel buttons. The main button stores the fields (Store) unless the name is blank or Store refuses a field.
	/// </summary>
	public class frmPropertyDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// The name field is added first by the base constructor, so the fields of each derived
		/// dialog come below it.
		/// </summary>
		protected System.Windows.Forms.TextBox txtName = new System.Windows.Forms.TextBox();
		protected System.Windows.Forms.Button cmdOK = new System.Windows.Forms.Button();
		private System.Windows.Forms.Button cmdCancel = new System.Windows.Forms.Button();
		/// <summary>
		/// The number of fields added so far; Field derives each row's position and the form's
		/// height from it.
		/// </summary>
		private int rows = 0;

		public frmPropertyDialog()
		{
			// cmdOK gets no text and no DialogResult here. Its text comes through the derived
			// dialogs' PpalButtonText properties, and it closes the form itself only after Store
			// succeeds.
			this.cmdOK.Size = new System.Drawing.Size(75, 25);
			this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
			this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdCancel.Size = new System.Drawing.Size(75, 25);
			this.cmdCancel.Text = "&Cancel";
			this.AcceptButton = this.cmdOK;
			this.CancelButton = this.cmdCancel;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			// TabIndex 100 and 101 keep the buttons after every field, since a field's TabIndex is
			// its row number.
			this.cmdOK.TabIndex = 100;
			this.cmdCancel.TabIndex = 101;
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.cmdOK, this.cmdCancel });
			Field("Name:", txtName);
		}

		// Adds a field with its label below the others; the buttons stay under the last one
		protected Control Field(string label, Control c)
		{
			Label l = new Label();
			// Rows are 28 pixels apart. For the third field (rows = 2 before it), the label sits
			// at y = 71 and the control at y = 68. Rows then becomes 3, the buttons move to y =
			// 100 and the client height becomes 136.
			l.Location = new System.Drawing.Point(12, 15 + 28 * rows);
			l.Size = new System.Drawing.Size(110, 18);
			l.Text = label;
			c.Location = new System.Drawing.Point(125, 12 + 28 * rows++);
			c.Width = 220;
			// TabIndex is set after the increment, so the name field gets 1, the next field 2, and
			// so on.
			c.TabIndex = rows;
			this.Controls.AddRange(new System.Windows.Forms.Control[] { l, c });
			this.cmdOK.Location = new System.Drawing.Point(189, 16 + 28 * rows);
			this.cmdCancel.Location = new System.Drawing.Point(270, 16 + 28 * rows);
			this.ClientSize = new System.Drawing.Size(357, 52 + 28 * rows);
			return c;
		}

		/// <summary>
		/// Returns the same box, so read-only fields can be made inside a field initializer.
		/// </summary>
		protected static TextBox ReadOnly(TextBox t)
		{
			t.ReadOnly = true;
			return t;
		}

		// Stores the fields in frmMenuPpal; false (after its message) when one of them is wrong
		protected virtual bool Store()
		{
			return true;
		}

		/// <summary>
		/// Always returns false, so a Store override can end with return Refuse(...).
		/// </summary>
		protected bool Refuse(string s)
		{
			MessageBox.Show(s, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			return false;
		}

		private void cmdOK_Click(object sender, System.EventArgs e)
		{
			// A name of only spaces counts as blank and is refused before Store runs. The name is
			// still stored untrimmed, and a refused Store keeps the dialog open.
			if (txtName.Text.Trim().Length == 0)
				Refuse("The name cannot be blank");
			else if (Store())
				this.Close();
		}
	}

	/// <summary>
	/// Load properties. Sets frmMenuPpal.ldName, ldPower, ldType, ldDimm, ldCirNum and ldCancel.
	/// </summary>
	public class frmLoadProp : frmPropertyDialog
	{
		private TextBox txtPower = new TextBox(), txtType = new TextBox(), txtCRNum = new TextBox();
		private CheckBox chkDimmable = new CheckBox(), chkAssigned = new CheckBox();

		public frmLoadProp()
		{
			Field("Power (W):", txtPower);
			Field("Type:", txtType);
			Field("Dimmable:", chkDimmable);
			Field("Circuit number:", txtCRNum);
			// Field returns the control, so the Assigned box can be disabled in the same line. It
			// is shown only, and Store does not copy it.
			Field("Assigned:", chkAssigned).Enabled = false;
			frmMenuPpal.ldCancel = true;
		}

		public string ld_PpalButtonText { get { return cmdOK.Text; } set { cmdOK.Text = value; } }
		public string ld_NameText { get { return txtName.Text; } set { txtName.Text = value; } }
		public string ld_PowerText { get { return txtPower.Text; } set { txtPower.Text = value; } }
		public string ld_TypeText { get { return txtType.Text; } set { txtType.Text = value; } }
		public bool ld_DimmableChecked { get { return chkDimmable.Checked; } set { chkDimmable.Checked = value; } }
		public bool ld_Assigned { get { return chkAssigned.Checked; } set { chkAssigned.Checked = value; } }
		public string ld_CRNum { get { return txtCRNum.Text; } set { txtCRNum.Text = value; } }

		protected override bool Store()
		{
			int power;
			// The power must parse as an int: "60" is stored, while "60.5" or "60 W" is refused
			// and no field of frmMenuPpal is changed.
			if (!int.TryParse(txtPower.Text, out power))
				return Refuse("The power must be a number of watts");
			frmMenuPpal.ldName   = txtName.Text;
			frmMenuPpal.ldPower  = power;
			frmMenuPpal.ldType   = txtType.Text;
			frmMenuPpal.ldDimm   = chkDimmable.Checked;
			frmMenuPpal.ldCirNum = txtCRNum.Text;
			frmMenuPpal.ldCancel = false;
			return true;
		}
	}

	/// <summary>
	/// Station properties; its type (part number, face plate, inputs) is shown only. Sets frmMenuPpal.stName,
	/// stUbication, stStationNumber, stPartNumber, stFieldLabel, stPlateColor, stButtonColor, stFacePlatePN and stCancel.
	/// </summary>
	public class frmStationProperties : frmPropertyDialog
	{
		private TextBox txtUbication = new TextBox(), txtFieldLabel = new TextBox(), txtPlateColor = new TextBox(), txtButtonColor = new TextBox();
		/// <summary>
		/// Part number, face plate and inputs are filled by the caller and shown only. Store copies
		/// the part number and face plate back, but not the inputs.
		/// </summary>
		private TextBox txtPartNumber = ReadOnly(new TextBox()), txtFacePlatePN = ReadOnly(new TextBox()), txtMaxInputs = ReadOnly(new TextBox());
		private NumericUpDown updnNumber = new NumericUpDown();

		public frmStationProperties()
		{
			Field("Location:", txtUbication);
			Field("Station number:", updnNumber);
			Field("Part number:", txtPartNumber);
			Field("Face plate:", txtFacePlatePN);
			Field("Inputs:", txtMaxInputs);
			Field("Field label:", txtFieldLabel);
			Field("Plate color:", txtPlateColor);
			Field("Button color:", txtButtonColor);
			// The station number stays between 1 and 99, and setting st_Number outside that range
			// makes NumericUpDown throw.
			updnNumber.Minimum = 1;
			updnNumber.Maximum = 99;
			frmMenuPpal.stCancel = true;
		}

		public string st_PpalButtonText { get { return cmdOK.Text; } set { cmdOK.Text = value; } }
		public string st_Name { get { return txtName.Text; } set { txtName.Text = value; } }
		public string st_Ubication { get { return txtUbication.Text; } set { txtUbication.Text = value; } }
		public int st_Number { get { return (int)updnNumber.Value; } set { updnNumber.Value = value; } }
		public string st_PartNumber { get { return txtPartNumber.Text; } set { txtPartNumber.Text = value; } }
		public string st_MaxInputs { get { return txtMaxInputs.Text; } set { txtMaxInputs.Text = value; } }
		public string st_FieldLabel { get { return txtFieldLabel.Text; } set { txtFieldLabel.Text = value; } }
		public string st_PlateColor { get { return txtPlateColor.Text; } set { txtPlateColor.Text = value; } }
		public string st_ButtonColor { get { return txtButtonColor.Text; } set { txtButtonColor.Text = value; } }
		public string st_FacePlatePN { get { return txtFacePlatePN.Text; } set { txtFacePlatePN.Text = value; } }

		protected override bool Store()
		{
			frmMenuPpal.stName          = txtName.Text;
			frmMenuPpal.stUbication     = txtUbication.Text;
			frmMenuPpal.stStationNumber = (int)updnNumber.Value;
			frmMenuPpal.stPartNumber    = txtPartNumber.Text;
			frmMenuPpal.stFieldLabel    = txtFieldLabel.Text;
			frmMenuPpal.stPlateColor    = txtPlateColor.Text;
			frmMenuPpal.stButtonColor   = txtButtonColor.Text;
			frmMenuPpal.stFacePlatePN   = txtFacePlatePN.Text;
			frmMenuPpal.stCancel = false;
			return true;
		}
	}

	/// <summary>
	/// Power pack properties: a PD804's second box follows its first. Sets frmMenuPpal.ppName, ppUbication, ppBox1,
	/// ppBox2, ppPartNumber and ppCancel.
	/// </summary>
	public class frmPowerPackProperties : frmPropertyDialog
	{
		private TextBox txtUbication = new TextBox(), txtPartNumber = ReadOnly(new TextBox()), txtBox2 = ReadOnly(new TextBox());
		private NumericUpDown updnBox1 = new NumericUpDown();

		public frmPowerPackProperties()
		{
			Field("Location:", txtUbication);
			Field("Part number:", txtPartNumber);
			Field("Box number:", updnBox1);
			Field("Second box:", txtBox2);
			updnBox1.Minimum = 1;
			updnBox1.Maximum = 99;
			// When a second box is shown, it follows the first: changing the box number to 5 makes
			// it 6. A second box of 0 (empty text) means none, so it stays empty.
			updnBox1.ValueChanged += delegate { if (pp_Box2 != 0) pp_Box2 = pp_Box1 + 1; };
			frmMenuPpal.ppCancel = true;
		}

		public string pp_PpalButtonText { get { return cmdOK.Text; } set { cmdOK.Text = value; } }
		public string pp_Name { get { return txtName.Text; } set { txtName.Text = value; } }
		public string pp_Ubication { get { return txtUbication.Text; } set { txtUbication.Text = value; } }
		public string pp_PartNumber { get { return txtPartNumber.Text; } set { txtPartNumber.Text = value; } }
		public int pp_Box1 { get { return (int)updnBox1.Value; } set { updnBox1.Value = value; } }
		/// <summary>
		/// Empty text reads as 0 and 0 writes as empty text. Any other text must be an integer, or
		/// Convert.ToInt32 throws.
		/// </summary>
		public int pp_Box2 { get { return txtBox2.Text.Length == 0 ? 0 : Convert.ToInt32(txtBox2.Text); } set { txtBox2.Text = value == 0 ? "" : value.ToString(); } }

		protected override bool Store()
		{
			frmMenuPpal.ppName       = txtName.Text;
			frmMenuPpal.ppUbication  = txtUbication.Text;
			frmMenuPpal.ppBox1       = pp_Box1;
			frmMenuPpal.ppBox2       = pp_Box2;
			frmMenuPpal.ppPartNumber = txtPartNumber.Text;
			frmMenuPpal.ppCancel = false;
			return true;
		}
	}

	/// <summary>
	/// Circuit properties. Sets frmMenuPpal.ctName, ctoutNum, ctBreakerNum, ctBreakerPhase, ctComment, ctAssigned and ctCancel.
	/// </summary>
	public class frmCircuitProperties : frmPropertyDialog
	{
		/// <summary>
		/// The output number is set by the caller and only shown; Store reads it back through
		/// cp_OutNum.
		/// </summary>
		private TextBox txtOutNum = ReadOnly(new TextBox()), txtComment = new TextBox();
		private NumericUpDown updnBreakerNum = new NumericUpDown();
		private ComboBox cbxBreakerPhase = new ComboBox();
		private CheckBox chkAssigned = new CheckBox();

		public frmCircuitProperties()
		{
			Field("Output number:", txtOutNum);
			Field("Breaker number:", updnBreakerNum);
			Field("Breaker phase:", cbxBreakerPhase);
			Field("Comments:", txtComment);
			Field("Assigned:", chkAssigned).Enabled = false;
			// No maximum is set, so NumericUpDown's default maximum of 100 applies.
			updnBreakerNum.Minimum = 1;
			// DropDownList limits the phase to A, B or C. With none selected, cp_BreakerPhase
			// returns null and Store passes the null on.
			cbxBreakerPhase.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxBreakerPhase.Items.AddRange(new object[] { "A", "B", "C" });
			frmMenuPpal.ctCancel = true;
		}

		public string cp_PpalButtonText { get { return cmdOK.Text; } set { cmdOK.Text = value; } }
		public string cp_Name { get { return txtName.Text; } set { txtName.Text = value; } }
		/// <summary>
		/// An empty output number box makes Convert.ToInt32 throw when Store reads it.
		/// </summary>
		public int cp_OutNum { get { return Convert.ToInt32(txtOutNum.Text); } set { txtOutNum.Text = value.ToString(); } }
		public int cp_BreakerNum { get { return (int)updnBreakerNum.Value; } set { updnBreakerNum.Value = value; } }
		public string cp_BreakerPhase { get { return (string)cbxBreakerPhase.SelectedItem; } set { cbxBreakerPhase.SelectedItem = value; } }
		public string cp_Comment { get { return txtComment.Text; } set { txtComment.Text = value; } }
		public bool cp_Assigned { get { return chkAssigned.Checked; } set { chkAssigned.Checked = value; } }

		protected override bool Store()
		{
			frmMenuPpal.ctName         = txtName.Text;
			frmMenuPpal.ctoutNum       = cp_OutNum;
			frmMenuPpal.ctBreakerNum   = cp_BreakerNum;
			frmMenuPpal.ctBreakerPhase = cp_BreakerPhase;
			frmMenuPpal.ctComment      = txtComment.Text;
			frmMenuPpal.ctAssigned     = chkAssigned.Checked;
			frmMenuPpal.ctCancel = false;
			return true;
		}
	}
}
