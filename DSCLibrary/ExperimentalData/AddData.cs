/*
 * A Windows Forms dialog that loads one or more DSC data sets from a single file. The constructor
 * builds a checkbox, a mass label and a mass text box for each DSCData.DataTypes name, all indexed
 * by the enum value, and checking a box shows its mass controls. Pressing Get Data, or Enter in
 * the data-count box, runs CompleteAndClose. That method loads one DSCData per checked type in a
 * fixed order with each start line three past the previous, records the mass, marks the type in
 * dataTypesRead and then closes the form. Callers can preset fields through the properties and
 * read the loaded sets afterwards.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ExperimentalData
{
	/// <summary>
	/// Summary description for AddData.
	/// </summary>
	public class AddData : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox FileNameTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox NumberOfDataPointsTextBox;
		private System.Windows.Forms.Button GetDataButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// These hold the results of CompleteAndClose, one per data type, with expData holding the
        /// UnSubtracted set. A type left unchecked keeps whatever was assigned through its
        /// property.
        /// </summary>
        private DSCData expData;
        private string fileName;
        private int numberOfDataPoints;
        private DSCData baselineExpData;
        private DSCData sapphireExpData;
        private DSCData subtractedExpData;
        /// <summary>
        /// Indexed by (int)DSCData.DataTypes. CompleteAndClose sets an entry true once that type
        /// has loaded and never clears one.
        /// </summary>
        private bool[] dataTypesRead;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// These three arrays are built in the constructor with one element per DataTypes name,
        /// indexed by the enum value.
        /// </summary>
        private System.Windows.Forms.CheckBox[] DataTypecheckBox;
        private System.Windows.Forms.Label[] DataMassLabel;
        private System.Windows.Forms.TextBox SkipInitialLinesTextBox;
        private System.Windows.Forms.TextBox[] DataMassTextBox;

        public string FileName 
        {
			get {
				return fileName;
			}
			// CompleteAndClose reads FileNameTextBox rather than this field, so text typed after
			// this setter runs is what gets used.
			set {
				fileName = value;
				FileNameTextBox.Text = fileName;
			}
		}
		/// <summary>
		/// Number of data in file
		/// </summary>
		public int NumberOfDataPoints
        {
			get {
				return numberOfDataPoints;
			}
			set {
				numberOfDataPoints = value;
				NumberOfDataPointsTextBox.Text = numberOfDataPoints.ToString();
			}
		}
		public DSCData ExpData {
			get {
				return expData;
			}
			// Needs a non-null value. Fills the file name, count and UnSubtracted mass boxes, but
			// leaves the UnSubtracted checkbox as it was.
			set {
				expData = value;
				FileNameTextBox.Text = expData.FileName;
				NumberOfDataPointsTextBox.Text = expData.NumberOfDataPoints.ToString();
                DataMassTextBox[(int)DSCData.DataTypes.UnSubtracted].Text = expData.Mass.ToString();
                AddMassVisibilitySet();
            }
		}
        public DSCData BaselineExpData
        {
            get
            {
                return baselineExpData;
            }
            // Unlike the Sapphire and Subtracted setters, this one leaves the Baseline mass box
            // unchanged.
            set
            {
                baselineExpData = value;
                AddMassVisibilitySet();
            }
        }
        public DSCData SapphireExpData
        {
            get
            {
                return sapphireExpData;
            }
            set
            {
                sapphireExpData = value;
                DataMassTextBox[(int)DSCData.DataTypes.Sapphire].Text = sapphireExpData.Mass.ToString();
                AddMassVisibilitySet();
            }
        }
        public DSCData SubtractedExpData
        {
            get
            {
                return subtractedExpData;
            }
            set
            {
                subtractedExpData = value;
                DataMassTextBox[(int)DSCData.DataTypes.Subtracted].Text = subtractedExpData.Mass.ToString();
                AddMassVisibilitySet();
            }
        }
        public bool[] DataTypesRead
        {
            get
            {
                return dataTypesRead;
            }
            // Keeps the caller's array itself, so the marks CompleteAndClose makes appear in it.
            // An array longer than the number of checkboxes throws IndexOutOfRangeException in the
            // loop.
            set
            {
                dataTypesRead = value;
                for (int i=0;i<(dataTypesRead.Length);i++)
                {
                    DataTypecheckBox[i].Checked=dataTypesRead[i];
                }
                AddMassVisibilitySet();
            }
        }

		public AddData()
		{
			//
			// Required for Windows Form Designer support
			//
			components=null;
			InitializeComponent();

			// The names give one checkbox, label and mass box per data type, in declaration order,
			// so index i matches (int)DataTypes.
			string[] enumArray=System.Enum.GetNames(typeof(DSCData.DataTypes));
			DataTypecheckBox=new System.Windows.Forms.CheckBox[enumArray.Length];
			dataTypesRead=new bool[enumArray.Length];
			DataMassLabel=new System.Windows.Forms.Label[enumArray.Length];
			DataMassTextBox=new System.Windows.Forms.TextBox[enumArray.Length];
			// Laid out as all checkboxes, then all labels, then all text boxes. With n types,
			// label i sits at index n+i and text box i at 2n+i.
			System.Windows.Forms.Control[] controlArray=new System.Windows.Forms.Control[3*enumArray.Length];
			for (int i=0;i<(enumArray.Length);i++)
			{
				// Create the DataTypeCheckBoxes				
				DataTypecheckBox[i]=new System.Windows.Forms.CheckBox();
				DataTypecheckBox[i].Text=enumArray[i];
				// Rows start at y = 120 and step 25 pixels, so row 2 is at y = 170. The checkbox,
				// label and text box of a row share that y.
				DataTypecheckBox[i].Location=new Point(30,120+i*25);
				// Tab indexes 7+i, 7+n+i and 7+2n+i put every checkbox ahead of the mass controls
				// in tab order.
				DataTypecheckBox[i].TabIndex=7+i;
				DataTypecheckBox[i].Name="checkBox"+i;
				DataTypecheckBox[i].Size=new Size(100,20);
				DataTypecheckBox[i].Click+=new EventHandler(AddMass_Checked);
				controlArray[i]=DataTypecheckBox[i];
				
				// Create a label for the added mass
				DataMassLabel[i]=new System.Windows.Forms.Label();
				DataMassLabel[i].Text="Mass (mg):";
				DataMassLabel[i].Location=new System.Drawing.Point(140,120+i*25);
				DataMassLabel[i].TabIndex=7+enumArray.Length+i;
				DataMassLabel[i].Name="MassLabel"+i;
				DataMassLabel[i].Size=new System.Drawing.Size(80,20);
				DataMassLabel[i].Visible=false;
				controlArray[i+enumArray.Length]=DataMassLabel[i];

				// Create a textbox for the added mass
				DataMassTextBox[i]=new System.Windows.Forms.TextBox();
				DataMassTextBox[i].Text="0";
				DataMassTextBox[i].Location=new System.Drawing.Point(230,120+i*25);
				DataMassTextBox[i].TabIndex=7+2*enumArray.Length+i;
				DataMassTextBox[i].Name="MassTextBox"+i;
				DataMassTextBox[i].Size=new System.Drawing.Size(50,20);
				DataMassTextBox[i].Visible=false;
				controlArray[i+2*enumArray.Length]=DataMassTextBox[i];
			}
			
			//
			// AddData
			//
			this.Controls.AddRange(controlArray); 
			// The Baseline mass starts at 1, while every other type starts at 0.
			DataMassTextBox[(int)DSCData.DataTypes.Baseline].Text="1";
			// Force a repaint of the form and its controls
			Refresh();
		}

		private void AddMass_Checked(object sender, EventArgs e) 
		{
            AddMassVisibilitySet();
		}
		private void AddMassVisibilitySet()
		{	
			// Determine the number of different data types possible (EG:baseline, unsubtracted, etc
			string[] enumArray=System.Enum.GetNames(typeof(DSCData.DataTypes));
			// Show the AddMass label and textbox of each checked data type and hide the others
			for (int i=(int)DSCData.DataTypes.Sapphire;i<(enumArray.Length);i++)
			{
				if (DataTypecheckBox[i].Checked)
				{
					DataMassLabel[i].Visible=true;
					DataMassTextBox[i].Visible=true;
				}
				else
				{
					DataMassLabel[i].Visible=false;
					DataMassTextBox[i].Visible=false;
				}
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.FileNameTextBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.NumberOfDataPointsTextBox = new System.Windows.Forms.TextBox();
            this.GetDataButton = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.SkipInitialLinesTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // FileNameTextBox
            // 
            this.FileNameTextBox.Location = new System.Drawing.Point(96, 16);
            this.FileNameTextBox.Name = "FileNameTextBox";
            this.FileNameTextBox.Size = new System.Drawing.Size(184, 20);
            this.FileNameTextBox.TabIndex = 0;
            this.FileNameTextBox.Text = "Data.CSV";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "File Name";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Number of data";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 96);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(88, 24);
            this.label4.TabIndex = 4;
            this.label4.Text = "Data in file";
            // 
            // NumberOfDataPointsTextBox
            // 
            this.NumberOfDataPointsTextBox.Location = new System.Drawing.Point(96, 40);
            this.NumberOfDataPointsTextBox.Name = "NumberOfDataPointsTextBox";
            this.NumberOfDataPointsTextBox.Size = new System.Drawing.Size(184, 20);
            this.NumberOfDataPointsTextBox.TabIndex = 2;
            this.NumberOfDataPointsTextBox.Text = "1000";
            this.NumberOfDataPointsTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnReturnKeyDown);
            // 
            // GetDataButton
            // 
            this.GetDataButton.Location = new System.Drawing.Point(208, 240);
            this.GetDataButton.Name = "GetDataButton";
            this.GetDataButton.TabIndex = 6;
            this.GetDataButton.Text = "Get Data";
            this.GetDataButton.Click += new System.EventHandler(this.GetDataButton_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 16);
            this.label3.TabIndex = 7;
            this.label3.Text = "Skip initial lines";
            // 
            // SkipInitialLinesTextBox
            // 
            this.SkipInitialLinesTextBox.Location = new System.Drawing.Point(96, 64);
            this.SkipInitialLinesTextBox.Name = "SkipInitialLinesTextBox";
            this.SkipInitialLinesTextBox.Size = new System.Drawing.Size(184, 20);
            this.SkipInitialLinesTextBox.TabIndex = 8;
            this.SkipInitialLinesTextBox.Text = "2";
            // 
            // AddData
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 269);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.SkipInitialLinesTextBox,
                                                                           this.label3,
                                                                           this.GetDataButton,
                                                                           this.NumberOfDataPointsTextBox,
                                                                           this.label4,
                                                                           this.label2,
                                                                           this.label1,
                                                                           this.FileNameTextBox});
            this.Name = "AddData";
            this.Text = "AddData";
            this.ResumeLayout(false);

        }
		#endregion

		private void GetDataButton_Click(object sender, System.EventArgs e)
		{
			CompleteAndClose();
		}
		void CompleteAndClose()
		{						
			// Start at a specified skip initial lines so that each can be differentiated
			int StartLine=0;
			// Convert.ToInt32 throws on non-numeric text, before any file is read.
			int ThisSkipInitialLines=Convert.ToInt32(SkipInitialLinesTextBox.Text);		
			if (DataTypecheckBox[(int)DSCData.DataTypes.Baseline].Checked)
			{
				baselineExpData=new DSCData();
				baselineExpData.FileName=FileNameTextBox.Text;
				baselineExpData.NumberOfDataPoints=Convert.ToInt32(NumberOfDataPointsTextBox.Text);				
				baselineExpData.LoadDataFromFile(StartLine,ThisSkipInitialLines);
				baselineExpData.DSCDataType=DSCData.DataTypes.Baseline;
				// The mass is parsed after loading, so bad mass text throws after the data has
				// been read but before the type is marked in dataTypesRead.
				baselineExpData.Mass=Convert.ToDouble(DataMassTextBox[(int)DSCData.DataTypes.Baseline].Text);
				// Skip the header on the new file if there is more than one data type in the a file
				StartLine+=3;
				dataTypesRead[(int)DSCData.DataTypes.Baseline]=true;

			}
			if (DataTypecheckBox[(int)DSCData.DataTypes.Sapphire].Checked)
			{
				sapphireExpData=new DSCData();
				sapphireExpData.FileName=FileNameTextBox.Text;
				sapphireExpData.NumberOfDataPoints=Convert.ToInt32(NumberOfDataPointsTextBox.Text);			
				sapphireExpData.LoadDataFromFile(StartLine,ThisSkipInitialLines);
				sapphireExpData.DSCDataType=DSCData.DataTypes.Sapphire;
				sapphireExpData.Mass=Convert.ToDouble(DataMassTextBox[(int)DSCData.DataTypes.Sapphire].Text);			
				// Skip the header on the new file if there is more than one data type in the a file
				StartLine+=3;
				dataTypesRead[(int)DSCData.DataTypes.Sapphire]=true;

			}
			if (DataTypecheckBox[(int)DSCData.DataTypes.UnSubtracted].Checked)
			{
				expData=new DSCData();
				expData.FileName=FileNameTextBox.Text;
				expData.NumberOfDataPoints=Convert.ToInt32(NumberOfDataPointsTextBox.Text);			
				expData.LoadDataFromFile(StartLine,ThisSkipInitialLines);
				expData.DSCDataType=DSCData.DataTypes.UnSubtracted;
				expData.Mass=Convert.ToDouble(DataMassTextBox[(int)DSCData.DataTypes.UnSubtracted].Text);			
				// Skip the header on the new file if there is more than one data type in the a file
				StartLine+=3;
				dataTypesRead[(int)DSCData.DataTypes.UnSubtracted]=true;
			}
			if (DataTypecheckBox[(int)DSCData.DataTypes.Subtracted].Checked)
			{
				subtractedExpData=new DSCData();
				subtractedExpData.FileName=FileNameTextBox.Text;
				subtractedExpData.NumberOfDataPoints=Convert.ToInt32(NumberOfDataPointsTextBox.Text);			
				subtractedExpData.LoadDataFromFile(StartLine,ThisSkipInitialLines);
				subtractedExpData.DSCDataType=DSCData.DataTypes.Subtracted;
				subtractedExpData.Mass=Convert.ToDouble(DataMassTextBox[(int)DSCData.DataTypes.Subtracted].Text);			
				// Skip the header on the new file if there is more than one data type in the a file
				StartLine+=3;
				dataTypesRead[(int)DSCData.DataTypes.Subtracted]=true;
			}
			// Reached only when every parse and load succeeds; an exception anywhere above skips
			// this call.
			this.Close();
		}
		protected void OnReturnKeyDown(object sender, KeyPressEventArgs e)
		{
			// '\r' is the character the Enter key produces in a KeyPress event.
			if (e.KeyChar == '\r')
			{
				CompleteAndClose();
			}
		}
	}
}
