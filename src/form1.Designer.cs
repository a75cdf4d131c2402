using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace WindowsApplication1
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	/// 
	public class Form1 : System.Windows.Forms.Form
	{

		public class Sresult : IComparable  
		{
		
			public int CompareTo(object obj) 
			{
				if(obj is Sresult) 
				{
					Sresult temp = (Sresult)obj;
					return this.Sum.CompareTo(temp.Sum);
				}
				throw new ArgumentException("object is not a Sresult");
			}
			public double Sum = 0;
			public int Angle = 0;
			public int Shape = 0;
			public double Size = 0;
		}

		public class Mshape
		{
			public ArrayList[]  ptslist = new ArrayList[Angles];
			public int x, y;
			public string name;
			public Bitmap Image; //produced image

		}
 

		public class Mpoint
		{
			public int x,y;
			public double r,theta, norm;
		}
 
		private const int Angles = 360;
		private const int MAngle = 360;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.Button AddLibraryButton;
		private System.Windows.Forms.Button LibLeftButton;
		private System.Windows.Forms.Button LibRightButton;
		private System.Windows.Forms.Button GoShapeButton;
		private System.Windows.Forms.Button LoadLibImgButton;
		private System.Windows.Forms.Button ClearLibButton;
		private System.Windows.Forms.Button SetShapeNameButton;
		private System.Windows.Forms.Button CompairButton;
		private System.Windows.Forms.Button LoadCompImgButton;
		private System.Windows.Forms.TextBox ShapeIndexTextBox;
		private System.Windows.Forms.TextBox ShapeNameTextBox;
		private System.Windows.Forms.TextBox PixelDistTextBox;
		private System.Windows.Forms.TextBox MOETextBox;
		private System.Windows.Forms.CheckBox OutAllCheckBox;

		private System.Windows.Forms.CheckBox MoveCenterCheckBox;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.PictureBox pictureBox8;
		private System.Windows.Forms.Label label7;

		int   step = 5;  //pixel step size for outlining a shape
		int   MOE = 5;  // margine of error
		int   Npanels = 0;  //number of panels created to outpu the results
		int   Npboxes = 0;  //number of pictureboxes created by the program.
		int   Nlabels = 0;  //number of labels craeted by the program
		int   numshapes = 0; //number of shapes in the library


		ArrayList KnownShapes = new ArrayList(); //list of known shapes
		ArrayList ResultPanels = new ArrayList();
		ArrayList ResultLabels = new ArrayList();
		ArrayList ResultPictureBoxes = new ArrayList();
		
		private System.ComponentModel.IContainer components;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			MessageBox.Show("Welcome to Image Comparison 3.40\n\nThis Program is written and copyright by Jordan Vale.","Welcome...",MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1,MessageBoxOptions.DefaultDesktopOnly);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.PixelDistTextBox = new System.Windows.Forms.TextBox();
			this.MOETextBox = new System.Windows.Forms.TextBox();
			this.AddLibraryButton = new System.Windows.Forms.Button();
			this.CompairButton = new System.Windows.Forms.Button();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.ShapeNameTextBox = new System.Windows.Forms.TextBox();
			this.LibLeftButton = new System.Windows.Forms.Button();
			this.LibRightButton = new System.Windows.Forms.Button();
			this.OutAllCheckBox = new System.Windows.Forms.CheckBox();
			this.MoveCenterCheckBox = new System.Windows.Forms.CheckBox();
			this.ShapeIndexTextBox = new System.Windows.Forms.TextBox();
			this.GoShapeButton = new System.Windows.Forms.Button();
			this.SetShapeNameButton = new System.Windows.Forms.Button();
			this.LoadCompImgButton = new System.Windows.Forms.Button();
			this.LoadLibImgButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox8 = new System.Windows.Forms.PictureBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panel5 = new System.Windows.Forms.Panel();
			this.ClearLibButton = new System.Windows.Forms.Button();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.panel6 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(361, 400);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(0, 0);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(186, 139);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			// 
			// PixelDistTextBox
			// 
			this.PixelDistTextBox.Location = new System.Drawing.Point(56, 296);
			this.PixelDistTextBox.Name = "PixelDistTextBox";
			this.PixelDistTextBox.Size = new System.Drawing.Size(64, 20);
			this.PixelDistTextBox.TabIndex = 7;
			this.PixelDistTextBox.Text = "5";
			this.PixelDistTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PixelDistTextBox_KeyPress);
			// 
			// MOETextBox
			// 
			this.MOETextBox.Location = new System.Drawing.Point(208, 296);
			this.MOETextBox.Name = "MOETextBox";
			this.MOETextBox.Size = new System.Drawing.Size(64, 20);
			this.MOETextBox.TabIndex = 8;
			this.MOETextBox.Text = "5";
			this.MOETextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MOETextBox_KeyPress);
			// 
			// AddLibraryButton
			// 
			this.AddLibraryButton.Location = new System.Drawing.Point(288, 248);
			this.AddLibraryButton.Name = "AddLibraryButton";
			this.AddLibraryButton.Size = new System.Drawing.Size(80, 24);
			this.AddLibraryButton.TabIndex = 9;
			this.AddLibraryButton.Text = "Add to library";
			this.AddLibraryButton.Click += new System.EventHandler(this.AddLibraryButton_Click);
			// 
			// CompairButton
			// 
			this.CompairButton.Location = new System.Drawing.Point(112, 248);
			this.CompairButton.Name = "CompairButton";
			this.CompairButton.Size = new System.Drawing.Size(112, 24);
			this.CompairButton.TabIndex = 10;
			this.CompairButton.Text = "Compare Shape";
			this.CompairButton.Click += new System.EventHandler(this.CompairButton_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.DimGray;
			this.pictureBox3.Location = new System.Drawing.Point(0, 0);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(200, 200);
			this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox3.TabIndex = 11;
			this.pictureBox3.TabStop = false;
			// 
			// ShapeNameTextBox
			// 
			this.ShapeNameTextBox.Location = new System.Drawing.Point(584, 304);
			this.ShapeNameTextBox.Name = "ShapeNameTextBox";
			this.ShapeNameTextBox.Size = new System.Drawing.Size(160, 20);
			this.ShapeNameTextBox.TabIndex = 12;
			this.ShapeNameTextBox.Text = "Shape Name";
			this.ShapeNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ShapeNameTextBox_KeyPress);
			// 
			// LibLeftButton
			// 
			this.LibLeftButton.Location = new System.Drawing.Point(632, 248);
			this.LibLeftButton.Name = "LibLeftButton";
			this.LibLeftButton.Size = new System.Drawing.Size(24, 24);
			this.LibLeftButton.TabIndex = 13;
			this.LibLeftButton.Text = "<";
			this.LibLeftButton.Click += new System.EventHandler(this.LibLeftButton_Click);
			// 
			// LibRightButton
			// 
			this.LibRightButton.Location = new System.Drawing.Point(656, 248);
			this.LibRightButton.Name = "LibRightButton";
			this.LibRightButton.Size = new System.Drawing.Size(24, 24);
			this.LibRightButton.TabIndex = 14;
			this.LibRightButton.Text = ">";
			this.LibRightButton.Click += new System.EventHandler(this.LibRightButton_Click);
			// 
			// OutAllCheckBox
			// 
			this.OutAllCheckBox.Location = new System.Drawing.Point(8, 272);
			this.OutAllCheckBox.Name = "OutAllCheckBox";
			this.OutAllCheckBox.Size = new System.Drawing.Size(160, 24);
			this.OutAllCheckBox.TabIndex = 15;
			this.OutAllCheckBox.Text = "Output all shape results";
			// 
			// MoveCenterCheckBox
			// 
			this.MoveCenterCheckBox.Location = new System.Drawing.Point(144, 272);
			this.MoveCenterCheckBox.Name = "MoveCenterCheckBox";
			this.MoveCenterCheckBox.Size = new System.Drawing.Size(136, 24);
			this.MoveCenterCheckBox.TabIndex = 16;
			this.MoveCenterCheckBox.Text = "Move centers to (0,0)";
			this.MoveCenterCheckBox.Visible = false;
			// 
			// ShapeIndexTextBox
			// 
			this.ShapeIndexTextBox.Location = new System.Drawing.Point(688, 280);
			this.ShapeIndexTextBox.Name = "ShapeIndexTextBox";
			this.ShapeIndexTextBox.Size = new System.Drawing.Size(56, 20);
			this.ShapeIndexTextBox.TabIndex = 17;
			this.ShapeIndexTextBox.Text = "0";
			// 
			// GoShapeButton
			// 
			this.GoShapeButton.Location = new System.Drawing.Point(688, 248);
			this.GoShapeButton.Name = "GoShapeButton";
			this.GoShapeButton.Size = new System.Drawing.Size(56, 24);
			this.GoShapeButton.TabIndex = 18;
			this.GoShapeButton.Text = "Go";
			this.GoShapeButton.Click += new System.EventHandler(this.GoShapeButton_Click);
			// 
			// SetShapeNameButton
			// 
			this.SetShapeNameButton.Location = new System.Drawing.Point(520, 248);
			this.SetShapeNameButton.Name = "SetShapeNameButton";
			this.SetShapeNameButton.Size = new System.Drawing.Size(104, 24);
			this.SetShapeNameButton.TabIndex = 19;
			this.SetShapeNameButton.Text = "Set Shape Name";
			this.SetShapeNameButton.Click += new System.EventHandler(this.SetShapeNameButton_Click);
			// 
			// LoadCompImgButton
			// 
			this.LoadCompImgButton.Location = new System.Drawing.Point(8, 248);
			this.LoadCompImgButton.Name = "LoadCompImgButton";
			this.LoadCompImgButton.Size = new System.Drawing.Size(88, 24);
			this.LoadCompImgButton.TabIndex = 20;
			this.LoadCompImgButton.Text = "Load Image";
			this.LoadCompImgButton.Click += new System.EventHandler(this.LoadCompImgButton_Click);
			// 
			// LoadLibImgButton
			// 
			this.LoadLibImgButton.Location = new System.Drawing.Point(376, 248);
			this.LoadLibImgButton.Name = "LoadLibImgButton";
			this.LoadLibImgButton.Size = new System.Drawing.Size(72, 24);
			this.LoadLibImgButton.TabIndex = 21;
			this.LoadLibImgButton.Text = "Load Image";
			this.LoadLibImgButton.Click += new System.EventHandler(this.LoadLibImgButton_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.panel1.Controls.Add(this.pictureBox8);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.panel5);
			this.panel1.Controls.Add(this.ClearLibButton);
			this.panel1.Controls.Add(this.MoveCenterCheckBox);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Controls.Add(this.CompairButton);
			this.panel1.Controls.Add(this.OutAllCheckBox);
			this.panel1.Controls.Add(this.LoadCompImgButton);
			this.panel1.Controls.Add(this.panel4);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.PixelDistTextBox);
			this.panel1.Controls.Add(this.MOETextBox);
			this.panel1.Controls.Add(this.AddLibraryButton);
			this.panel1.Controls.Add(this.ShapeNameTextBox);
			this.panel1.Controls.Add(this.LibLeftButton);
			this.panel1.Controls.Add(this.LibRightButton);
			this.panel1.Controls.Add(this.ShapeIndexTextBox);
			this.panel1.Controls.Add(this.GoShapeButton);
			this.panel1.Controls.Add(this.SetShapeNameButton);
			this.panel1.Controls.Add(this.LoadLibImgButton);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(768, 328);
			this.panel1.TabIndex = 22;
			// 
			// pictureBox8
			// 
			this.pictureBox8.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
			this.pictureBox8.Location = new System.Drawing.Point(296, 296);
			this.pictureBox8.Name = "pictureBox8";
			this.pictureBox8.Size = new System.Drawing.Size(189, 23);
			this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBox8.TabIndex = 30;
			this.pictureBox8.TabStop = false;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(504, 304);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(72, 24);
			this.label6.TabIndex = 29;
			this.label6.Text = "Shape Name";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(608, 280);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 24);
			this.label5.TabIndex = 28;
			this.label5.Text = "Shape Number";
			// 
			// panel5
			// 
			this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel5.Location = new System.Drawing.Point(276, -8);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(4, 344);
			this.panel5.TabIndex = 27;
			// 
			// ClearLibButton
			// 
			this.ClearLibButton.Location = new System.Drawing.Point(456, 248);
			this.ClearLibButton.Name = "ClearLibButton";
			this.ClearLibButton.Size = new System.Drawing.Size(56, 24);
			this.ClearLibButton.TabIndex = 26;
			this.ClearLibButton.Text = "Clear";
			this.ClearLibButton.Click += new System.EventHandler(this.ClearLibButton_Click);
			// 
			// panel3
			// 
			this.panel3.AutoScroll = true;
			this.panel3.AutoScrollMinSize = new System.Drawing.Size(222, 222);
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.pictureBox2);
			this.panel3.Location = new System.Drawing.Point(0, 16);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(224, 224);
			this.panel3.TabIndex = 24;
			// 
			// panel4
			// 
			this.panel4.AutoScroll = true;
			this.panel4.AutoScrollMinSize = new System.Drawing.Size(222, 222);
			this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel4.Controls.Add(this.pictureBox3);
			this.panel4.Location = new System.Drawing.Point(520, 16);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(224, 224);
			this.panel4.TabIndex = 25;
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.AutoScrollMinSize = new System.Drawing.Size(222, 222);
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.pictureBox1);
			this.panel2.Location = new System.Drawing.Point(288, 16);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(224, 224);
			this.panel2.TabIndex = 23;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 300);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(216, 24);
			this.label1.TabIndex = 22;
			this.label1.Text = "Pixel Dist.                           Margin of Error";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(288, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(216, 16);
			this.label4.TabIndex = 1;
			this.label4.Text = "Library Addition Viewer";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(0, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(216, 16);
			this.label3.TabIndex = 3;
			this.label3.Text = "Shape Comparison Image";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(520, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(216, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "Shape Library Viewer";
			// 
			// label7
			// 
			this.label7.BackColor = System.Drawing.Color.White;
			this.label7.Location = new System.Drawing.Point(295, 295);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(191, 25);
			this.label7.TabIndex = 31;
			this.label7.Text = "Pixel Dist.                       Margin of Error";
			// 
			// panel6
			// 
			this.panel6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel6.AutoScroll = true;
			this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel6.Location = new System.Drawing.Point(0, 328);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(744, 189);
			this.panel6.TabIndex = 23;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(744, 517);
			this.Controls.Add(this.panel6);
			this.Controls.Add(this.panel1);
			this.MaximumSize = new System.Drawing.Size(752, 9999);
			this.MinimumSize = new System.Drawing.Size(752, 400);
			this.Name = "Form1";
			this.Text = "Image Comparison 3.40";
			this.panel1.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private Mshape GetShape(Bitmap bitmap, Bitmap bitmapsave, int sx, int sy)
		{  
			// Find the center of an image within the user's selection of the image.

			bool donesecond=false;

			int offset = 0;

			int yoffset =0;

			int curx = sx;

			int cury = sy;

			int minx, maxx, miny, maxy;

			minx = bitmap.Width; maxx = 0; 

			miny = bitmap.Height; maxy = 0;

			Color Background = Color.FromArgb(255,255,255); //white;

			ArrayList ptslist = new ArrayList();

			ptslist.Add(new Point(curx,cury));

			int max;  // curent max positive increaase in the norm x,y distance of the pixel from it's parent


			while (true) 

			{

				max=0;
				int xmax=0;
				int ymax =0;

				offset = (-1)*step;

				while (offset <= step)

				{
					yoffset = (-1)*step;

					while (yoffset <= step)
					{
						int norm = (int)(10* Math.Sqrt(offset*offset+yoffset*yoffset));  //get the  norm distance of this pixel from the current. 

						if ((curx+offset > 0)	&& (curx+offset <= bitmapsave.Width-1) 
							&& (cury+yoffset > 0) && (cury+yoffset <= bitmapsave.Height-1))
						{ 

							if (bitmap.GetPixel( curx+offset, cury+yoffset) == Background )  //if the pix is white an not explored , exported it.
							{
								/////////////////
								if ( curx+offset > maxx )
									maxx = curx+offset;
								else if ( curx+offset < minx )
									minx = curx+offset;


								if ( cury+yoffset > maxy )
									maxy = cury+yoffset;
								else if ( cury+yoffset < miny )
									miny = cury+yoffset;	
								//////////////
						

								if (max<norm)  //get the pixel with the largest norm.
								{ 
									max= norm;

									xmax = offset;

									ymax =yoffset;

								}

								bitmapsave.SetPixel(curx+offset,cury+yoffset,Background);  //The application will not export the same pixel twice anyurme;
							}

							bitmap.SetPixel(curx+offset, cury+yoffset,Color.Blue);  //Blue Color for explored
						}

						yoffset++;

					}   


					offset++; 

				}

				if ((xmax== 0)&&(ymax==0)&&(donesecond==false)&& ptslist.Count > 2 ) //if no more exportable points and hasnt drawn second loop

				{ 

					curx = ((Point)ptslist[0]).X - (((Point)ptslist[1]).X-((Point)ptslist[0]).X);

					cury = ((Point)ptslist[0]).Y - (((Point)ptslist[1]).Y-((Point)ptslist[0]).Y);

					donesecond = true;



				}

				else if ((xmax== 0)&&(ymax==0) &&  donesecond!=false )  //if no more exportable points and has drawn second loop

				{ 

					break; // done with library addition of image 

				}	                            
				else 
				{ 
					curx=curx+xmax; 
					cury=cury+ymax; 

				} 

				ptslist.Add(new Point(curx,cury));

			}   


			if (maxy-10 < miny || maxx-10 <minx) //if the found shape has no area 
				return null;

			int avgx=0;
			int avgy=0;

			Mshape NS = new Mshape();
			//get center of this new shape;
			for(int i=0; i<ptslist.Count; i++)
			{
				avgx= avgx+((Point)ptslist[i]).X;
				avgy= avgy+((Point)ptslist[i]).Y;
			}
			if(ptslist.Count>1)
			{
				avgx = avgx/ptslist.Count;
				avgy = avgy/ptslist.Count;
			}
			NS.x = avgx; NS.y=avgy;

			//Make the Shape output Bitmap
	
			Bitmap bitmap2 = new Bitmap (maxx-minx+1, maxy-miny+1);

			for(int i=minx; i<=maxx; i++)
				for(int j=miny; j<=maxy; j++)
					bitmap2.SetPixel(i-minx,j-miny,bitmapsave.GetPixel(i,j));

			bitmap2.SetPixel(NS.x+1-minx,NS.y-miny,Color.Red);
			bitmap2.SetPixel(NS.x-minx,NS.y+1-miny,Color.Red);
			bitmap2.SetPixel(NS.x-1-minx,NS.y-miny,Color.Red);
			bitmap2.SetPixel(NS.x-minx,NS.y-1-miny,Color.Red);
			bitmap2.SetPixel(NS.x-minx,NS.y-miny,Color.Red);
			NS.Image = bitmap2;

			return NS;
		}
	

		private Mshape ScanShape(Mshape s, Bitmap bmp)
		{		

			int ox = s.x;   //x,y values = center of shape
			int oy = s.y;

			int sx, sy;

			double rx,ry;

			double modifier = 1; //modifies degrees travelled per step smaller = finer resolution

			Color Background = Color.FromArgb(255,255,255); //white;

			int i,x;

			for (i=0; i < MAngle; i++)
			{

				rx=ox; ry=oy;
				double Angle = i * modifier / 180.0 * Math.PI;

				double ansin = Math.Sin(Angle)/2;
				double ancos = Math.Cos(Angle)/2;

				s.ptslist[i] = new ArrayList();

				for (x = 0; x < 2 * bmp.Width + 2 * bmp.Height; x++)
				{

					rx+=ancos;
					ry+=ansin;

					sx=(int)rx;
					sy=(int)ry;

					if ((sx <= 0)||(sx >bmp.Width-1)||(sy <= 0)||(sy >bmp.Height-1))
						break;

					if (bmp.GetPixel(sx, sy) == Background)  
					{  
					

						Mpoint mpoint = new Mpoint();
						mpoint.x = sx; mpoint.y = sy;
                        mpoint.theta = (i-180) % 360;
						mpoint.r = Math.Sqrt((sx-(s.x))*(sx-(s.x))+(sy-(s.y))*(sy-(s.y)));
						s.ptslist[i].Add(mpoint);

						rx+=step*2*ancos;
						ry+=step*2*ansin;

						bmp.SetPixel(sx,sy,Background);


					}
				}
			}
	
			return s;
		}

		private void AddLibraryButton_Click(object sender, System.EventArgs e)
		{

			Bitmap isource = new Bitmap(pictureBox1.Image);
			Bitmap osource = new Bitmap( (int)pictureBox1.Image.PhysicalDimension.Width, (int)pictureBox1.Image.PhysicalDimension.Height);


			//the Result/ outlining routine can only follow white lines a single pixel wide
	
	
			Color Background = Color.FromArgb(255,255,255); //white;
			Mshape NS;  //New Shape to be added to the list, 
			//or the image produced by the user.


			for(int x = 0; x < isource.Width; x++)  //walk through lines of image and find white pixels
			{
				for (int y = 0; y < isource.Height; y++)
				{  
					if (isource.GetPixel(x,y) == Background)
					{

						pictureBox3.Image = osource;

						NS = GetShape(isource,osource , x,y);
				
						if (NS==null)  //no area: keep its pixels out of the next shape
						{
							osource = new Bitmap( (int)pictureBox1.Image.PhysicalDimension.Width, (int)pictureBox1.Image.PhysicalDimension.Height);  //not disposed: pictureBox3 shows it
							continue;
						}

						if(MoveCenterCheckBox.Checked)  //if the box is checked, re-center the shape.
						{
							NS.x=0;
							NS.y=0;
						}
						NS = ScanShape(NS,osource);
						NS.name = "Unnammed Shape #" + (++numshapes).ToString(); //default name

						KnownShapes.Add(NS);

						pictureBox3.Refresh();

						osource.Dispose();
						osource = new Bitmap( (int)pictureBox1.Image.PhysicalDimension.Width, (int)pictureBox1.Image.PhysicalDimension.Height);

					}
			

				}
			}
			isource.Dispose();
			osource.Dispose();
			ShapeIndexTextBox.Text = "0";
			GoShapeButton_Click(sender,e);
		}


		/////////////////////////////// ROUTINES USED BY Compair Button   ////////////////////////

		 //not the most efficient way to do this but history lol

		private ArrayList BestCompress(ArrayList m, int i)
		{
			ArrayList r = new ArrayList();
			if (m.Count==0)
			{
				Mpoint mp= new Mpoint();
				mp.r = -9999999;
				r.Add(mp);
				return r;
			}
			for(int j=0; j<i; j++)
			{
				Mpoint mp = ((Mpoint)m[j]);
				r.Add(mp);
			}	  
			return r;
		}
		private double FindScaleingDiffRPoints(ArrayList m, ArrayList o)
		{
			
			double k=0;

			int s = m.Count;
			int t = o.Count;

			if (s>t)			//reduce the number of points to compare.
				m = BestCompress(m,t);
			else if (s<t)
				o = BestCompress(o,s);
			
			for(int i=0; i<m.Count; i++)
				k += (((Mpoint)m[i]).r / ((Mpoint)o[i]).r);
	
			k = k/(m.Count);
			if(m.Count==0)
				return 1;

			else if (double.IsNaN(k))
				return 1;
			else
				return k;
		}

		private double compairRPoints(ArrayList m, ArrayList o, double v)
		{
			double p = 1;
			int s = m.Count;
			int t = o.Count;

			if (s>t)			//reduce the number of points to compare.
			{
				m = BestCompress(m,t);
				p *= 1.0/(Math.Abs(s-t)+1);
			}
			else if (s<t)
			{
				o = BestCompress(o,s);
				p *= 1.0/(Math.Abs(s-t)+1);
			}

			for(int i=0; i<m.Count; i++)
			{
				if (((Mpoint)m[i]).r+MOE <= (((Mpoint)o[i]).r*v) ||((Mpoint)m[i]).r-MOE >= (((Mpoint)o[i]).r*v))
					p -= 1.0/(m.Count)*p;

			}

			return p;
		}

		private void OutputLabel(double Bsum, int BAngle, int BestS, double bestSize, Mshape m, int l)
		{

			//Output Control
			Panel p = (Panel)ResultPanels[Npanels-1];

			Label nl = new Label();
			PictureBox npb = new PictureBox();
			npb.BackColor = Color.FromArgb(34,0,0);
			npb.Image = ((Mshape)KnownShapes[BestS]).Image;
												
			npb.Location = new System.Drawing.Point(8, 80+Nlabels*88);
			npb.Name = p.Name+"I"+Npboxes;
			npb.Size = new System.Drawing.Size(64,64);
			npb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			npb.TabIndex = 0;
			npb.TabStop = false;

			ResultPictureBoxes.Add(npb);
			Npboxes++;
	
			nl.Location = new System.Drawing.Point(80, 80+Nlabels*88);
			nl.Name = "label2";
			nl.Size = new System.Drawing.Size(608, 80);
			nl.TabIndex = 0;
			nl.TabStop = false;

			nl.Text ="";


			npb.BackColor = nl.ForeColor =Color.FromArgb((int)(255.0*(1-Bsum/Angles)),0,(int)(255.0*(Bsum/Angles)));

			if (l==0)
			{
				
				nl.Text += "This shape is the MOST similar to a "+((Mshape)KnownShapes[BestS]).name;
	
				if (Bsum/Angles < 0.75 && MessageBox.Show("This Shape is less than 75% similar to\nthe other shapes in the library.\nWould you like to add it to the library?","Add Non-Similar Shape?",MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					m.name = "New Shape";
					KnownShapes.Add(m);
				}
			

			}
			else

				nl.Text += "This shape is the similar to a "+((Mshape)KnownShapes[BestS]).name;

		
	
			nl.Text +="\r\nOffset by (" + Convert.ToString(m.x-((Mshape)KnownShapes[BestS]).x)
				     +","  + Convert.ToString(m.y- ((Mshape)KnownShapes[BestS]).y)+")";

			if(360-BAngle < 180)
				nl.Text += "\r\nRotated CW :"+Convert.ToString(((360-BAngle)));
			else 
				nl.Text +="\r\nRotated CCW :"+BAngle.ToString();



			if ( bestSize >1)
				nl.Text += "\r\nSize increased to %:"+ Convert.ToString((bestSize * 100) );
			else if(bestSize == 1)
				nl.Text += "\r\nNo change in size.";
			else
				nl.Text += "\r\nSize reduced to %:"+ Convert.ToString((bestSize * 100 ) );

			nl.Text += "\r\nSimalarity %:" +Convert.ToString(Bsum * 100.0/Angles) +"\r\n\r\n";

	
			ResultLabels.Add(nl);
			Nlabels++;


			p.Controls.Add(nl);
			p.Controls.Add(npb);
			p.Height = 80 + Nlabels*88;

		}
		
		private void Evaluate(Mshape m)           //compare the shape with each library shape at every angle. 
		{
			int j, k, c;
			double sumic;
			
			double Bsum=0, csum = 0, best = 0;
			int BAngle = 0, iangle = 0, x=-1, BestS = -1;
			double dx=0,sc=1,bestsize=1;

			
			ArrayList resultlist = new ArrayList();
		
			Mshape n;
			
			for(c=0; c<KnownShapes.Count; c++)
			{
				n = (Mshape) KnownShapes[c];
				
				for (k = 0; k < MAngle ; k++)
				{
					csum=0;
					for (j = 0; j < Angles; j++)
					{
						sumic = compairRPoints(m.ptslist[j],n.ptslist[(j + k)%Angles],1.0);

						if (sumic > .01)
							csum += sumic;
						dx += FindScaleingDiffRPoints(m.ptslist[j], n.ptslist[(j + k)%Angles]);

					}

					if (csum > Bsum)
					{
						Bsum = csum;
						iangle = k;
						bestsize = 1; x=c;
					}


					dx = dx / Angles;
					csum=0;
					for (j = 0; j < Angles; j++)
					{
						sumic = compairRPoints(m.ptslist[j],n.ptslist[(j + k)%Angles], dx);
						if (sumic > .01)
							csum += sumic;  
					}

					if (csum > Bsum)
					{
						Bsum = csum;
						iangle = k;
						bestsize = dx; x=c;
					}
					dx=0;
				}

				if (Bsum > best)
				{
					best = Bsum;
					BAngle = iangle;
					BestS = x;
					sc = bestsize;
				}

				if (OutAllCheckBox.Checked)
				{
					Sresult sr = new Sresult();
					sr.Angle = iangle;
					sr.Shape = c;
					sr.Size  = bestsize;
					sr.Sum	= Bsum;
					resultlist.Add(sr);
				}


				Bsum=0;
				iangle=0;x=0;bestsize=0;
			}

			resultlist.Sort();

			for(c=0; c<resultlist.Count-1; c++)
			{
			
				if(((Sresult)resultlist[c]).Shape != BestS)
				{
					Sresult sr = ((Sresult)resultlist[c]);
					OutputLabel(sr.Sum, sr.Angle, sr.Shape, sr.Size, m,1);
				}

			}


			OutputLabel(best, BAngle, BestS, sc, m,0);

			return ;
		}

		private void CompairButton_Click(object sender, System.EventArgs e)
		{
			if (KnownShapes.Count == 0)
			{
				MessageBox.Show("Warning no shapes exist!","You must scan a shape or shapes before you can do a comparison.");
				return;
			}

			Bitmap isource = new Bitmap(pictureBox2.Image);
			Bitmap osource = new Bitmap( (int)pictureBox2.Image.PhysicalDimension.Width, (int)pictureBox2.Image.PhysicalDimension.Height);	

			Color Background = Color.FromArgb(255,255,255); //white;
			Mshape NS;  //New Shape created by the user.

			Npanels = 0;

			int k;
			for(k=0; k<ResultLabels.Count; k++)   
				((Label)ResultLabels[k]).Dispose();
			
			for(k=0; k<ResultPictureBoxes.Count; k++)
				((PictureBox)ResultPictureBoxes[k]).Dispose();

			for(k=0; k<ResultPanels.Count; k++)
				((Panel)ResultPanels[k]).Dispose(); 

			ResultLabels.Clear();
			ResultPanels.Clear();
			ResultPictureBoxes.Clear();


			for(int x = 0; x < isource.Width; x++)  //walk through lines of image and find white pixels
			{
				for (int y = 0; y < isource.Height; y++)
				{  
					if (isource.GetPixel(x,y) == Background)
					{

						NS = GetShape(isource,osource,x,y);

						if (NS == null)  //no area: keep its pixels out of the next shape
						{
							osource.Dispose();
							osource = new Bitmap( (int)pictureBox2.Image.PhysicalDimension.Width, (int)pictureBox2.Image.PhysicalDimension.Height);
							continue;
						}
						
						if(MoveCenterCheckBox.Checked)  //if the box is checked, re-center the shape.
						{
							NS.x=0;
							NS.y=0;
						}

						NS = ScanShape(NS,osource);
						NS.name = "Comparitor";

						Npboxes = 0;
						Nlabels = 0;

						Panel p = new Panel();
						p.Left = 0;
						p.Top = 8;  //papels are stacked on top of eachother.
						for (k=0; k < Npanels; k++)
							p.Top += ((Panel)ResultPanels[k]).Height+8;

						p.Width = panel6.Width-24; //x dirtection scrolling occurs, need this 
						p.Height = panel6.Height-8;
						p.Name = "P" + Npanels;
						p.Size = new System.Drawing.Size(p.Width, p.Height);
						p.Location = new System.Drawing.Point(p.Left, p.Top);
						p.TabIndex = 0;
						p.TabStop = false;

	
						PictureBox pb = new PictureBox();
						pb.BackColor = Color.FromArgb(0,0,0);
						pb.Image = NS.Image;
												
						pb.Location = new System.Drawing.Point(8, 8);
						pb.Name = p.Name+"I"+Npboxes;
						pb.Size = new System.Drawing.Size(64,64);
						pb.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
						pb.TabIndex = 0;
						pb.TabStop = false;

						ResultPictureBoxes.Add(pb);
						Npboxes++;
	
						p.Controls.Add(pb);

						Label nl = new Label();
						nl.Location = new System.Drawing.Point(80, 8);
						nl.Name = "label2";
						nl.Size = new System.Drawing.Size(608, 32);
						nl.ForeColor = Color.FromArgb(0,0,0);
						nl.Font = new Font(nl.Font.Name,18);
						nl.TabIndex = 0;
						nl.TabStop = false;

						nl.Text ="Comparing This Shape.";

						p.Controls.Add(nl);
						ResultLabels.Add(nl);

						panel6.Controls.Add(p);
						ResultPanels.Add(p);
						Npanels++;
  
						Evaluate(NS);

						osource.Dispose();
						osource = new Bitmap( (int)pictureBox2.Image.PhysicalDimension.Width, (int)pictureBox2.Image.PhysicalDimension.Height);
        
					}
			

				}

			}
			isource.Dispose();
			osource.Dispose();
		}

		/////////////////////////////////////        Misc Rotines     ////////////////////


		private void drawshape(Mshape m)

		{
			pictureBox3.Image = m.Image;
			pictureBox3.Refresh();

			return;
		}
		private void GoShapeButton_Click(object sender, System.EventArgs e)
		{
			
			int x;

			if (!int.TryParse(ShapeIndexTextBox.Text, out x) || x >= KnownShapes.Count || x <0)
				MessageBox.Show("Shape #" + ShapeIndexTextBox.Text+" does not exist.");
			else 
			{
				drawshape(((Mshape)KnownShapes[x]));
				ShapeNameTextBox.Text = ((Mshape)KnownShapes[x]).name;
			}

		}

		private void SetShapeNameButton_Click(object sender, System.EventArgs e)
		{
			int x;
			if (!int.TryParse(ShapeIndexTextBox.Text, out x) || x >= KnownShapes.Count || x < 0)
				MessageBox.Show("Shape #" + ShapeIndexTextBox.Text+" does not exist.");
			else
				((Mshape)KnownShapes[x]).name = ShapeNameTextBox.Text;
		}

		private void LibRightButton_Click(object sender, System.EventArgs e)
		{
			int x = int.TryParse(ShapeIndexTextBox.Text, out x) ? x + 1 : -1; 
			if (x >= KnownShapes.Count || x < 0) 
				return;
			ShapeIndexTextBox.Text = x.ToString();
			GoShapeButton_Click(sender, e);
		}

		private void LibLeftButton_Click(object sender, System.EventArgs e)
		{
			int x = int.TryParse(ShapeIndexTextBox.Text, out x) ? x - 1 : -1; 
			if (x >= KnownShapes.Count || x < 0) 
				return;
			ShapeIndexTextBox.Text = x.ToString();
			GoShapeButton_Click(sender, e);
		}

		private void LoadCompImgButton_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog.ShowDialog()== DialogResult.OK)
				try
				{
					Image old = pictureBox2.Image;
					pictureBox2.Image = Image.FromFile(openFileDialog.FileName);
					old.Dispose();
				}
				catch (OutOfMemoryException)  //Image.FromFile's answer to a file that is not an image
				{
					MessageBox.Show(openFileDialog.FileName + " is not an image.");
				}

		}

		private void LoadLibImgButton_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog.ShowDialog()== DialogResult.OK)
				try
				{
					Image old = pictureBox1.Image;
					pictureBox1.Image = Image.FromFile(openFileDialog.FileName);
					old.Dispose();
				}
				catch (OutOfMemoryException)  //Image.FromFile's answer to a file that is not an image
				{
					MessageBox.Show(openFileDialog.FileName + " is not an image.");
				}
		}

		private void ShapeNameTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r' || e.KeyChar == '\n')
				SetShapeNameButton_Click(sender,e);
		}

		private void MOETextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r' || e.KeyChar == '\n')
			{
				if (!int.TryParse(MOETextBox.Text, out MOE) || MOE>20 || MOE < 0) //margin of error
				{
					MessageBox.Show("Number of angles must be between 0 - 20");
					MOE=4;
					MOETextBox.Text = "4";
				}
			}
		}

		private void PixelDistTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r' || e.KeyChar == '\n')
			{

				
				if (!int.TryParse(PixelDistTextBox.Text, out step) || step > 10 || step < 2 )  //how many pixels to 'jump' to outline an image.
				{
					MessageBox.Show("Step must be between 2 - 10");
					step=5;
					PixelDistTextBox.Text = "5";
					
				}
			}
		}

		private void ClearLibButton_Click(object sender, System.EventArgs e)
		{
			if (KnownShapes.Count!=0)
			{
				if (MessageBox.Show("Are you sure you wish to clear the list of shapes?",
					"Clear shape library", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					KnownShapes.Clear();
					numshapes = 0;
					pictureBox3.Image = null;
					ShapeNameTextBox.Text = "Shape Name";
					ShapeIndexTextBox.Text = "0";
				}
			}
		}

	}
}
