/*
 * Draws a phasor diagram on a panel: a round dial with degree ticks, one arrow per added sample
 * set, and a legend with the set names. AddChart stores each set and recomputes the largest
 * magnitude over every sample of the sets marked for drawing, and that value scales all arrows.
 * OnResize fits the dial to the panel and moves its centre, and OnPaint draws, in order, the dial,
 * the arrows and the legend. CurrentEX picks the sample index shown, and a set marked Pin turns
 * all arrows so that set's angle becomes the reference.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;

using System.Drawing.Drawing2D;

namespace GraficDisplay
{
    public class PhasorDiagramPanel : System.Windows.Forms.Panel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;


        /// <summary>
        /// Sets in the order added; this order is the drawing order of the arrows and the row order
        /// of the legend.
        /// </summary>
        private List<BvSamples> charts = new List<BvSamples>();			
        
        private Font font = new Font("Arial",8);

        /// <summary>
        /// Offset of the dial from the panel's top-left corner; OnResize keeps both at the values
        /// that init gives them.
        /// </summary>
        private int BigCircleLeft;		
        private int BigCircleTop;		
        private Rectangle BigCircleRect;	

        private Point center = new Point(0,0); 	

        private int PhasorAnchorWidth;		
        private int PhasorAnchorHeight;		
        /// <summary>
        /// Dial radius in pixels, half of BigCircleRect's width; OnResize and init recompute it
        /// together with center.
        /// </summary>
        private int BigCircleR;    			
        /// <summary>
        /// Tick length in pixels. Arrows are scaled to BigCircleR minus this value, so an arrow of
        /// the largest magnitude with factor 1 ends where the ticks begin.
        /// </summary>
        private int dashLeftLen;	        

        private Color BigCircleDashesColor;	
        private Color BigCircleLabelsColor;	

        /// <summary>
        /// Largest magnitude found by AddChart; it stays 0 until a set marked for drawing has been
        /// added.
        /// </summary>
        private float MaxPhasorValue;		
        /// <summary>
        /// Sample index read from every set when painting and in CalcVectorMultFactor; it has to be
        /// a valid index into their arrays.
        /// </summary>
        private int     currentEX   = 0;
        private bool drawTexts      = false;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        public bool DrawTexts
        {
            get
            {
                return this.drawTexts;
            }
            set
            {
                this.drawTexts = value;
            }
        }

        private void EnableDoubleBuffering()
        {
            this.SetStyle(ControlStyles.UserPaint | 
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,true);  
        }


        public int CurrentEX
        {
            get
            {
                return this.currentEX;
            }
            // Only the field is stored; the panel repaints when the caller invalidates it.
            set
            {
                this.currentEX = value;
            }
        }

        public PhasorDiagramPanel()
        {
            // init runs first so that the size and dial fields exist before the designer container
            // and the paint styles are set.
            init();
            InitializeComponent();

            this.EnableDoubleBuffering();
        }

        protected override void OnResize(EventArgs eventargs)
        {
            // The dial side is the smallest of 10000, Width-100 and Height-40, leaving room for
            // the legend on the right. For a 400x300 panel: 300 against 260 gives 260, so the
            // radius is 130 and the centre is (150,150).
            int width = 10000;
            if((this.Width-100)<width)        
                width = this.Width-100;	
            if((this.Height-40)<width)
                width = this.Height-40;	
            // A panel too small for the margins keeps a dial of one pixel.
            if(width < 1)
                width = 1;

            this.BigCircleRect = new Rectangle(
                this.BigCircleLeft,
                this.BigCircleTop,
                width,
                width);
            this.BigCircleR = this.BigCircleRect.Width/2;

            this.center = new Point(this.BigCircleLeft+this.BigCircleR,this.BigCircleTop+this.BigCircleR);

            base.OnResize(eventargs);
            // Refresh repaints at once, so the dial follows the new size without waiting for
            // another invalidation.
            this.Refresh();
        }
        
        protected override void OnPaint(PaintEventArgs pe)
        {			
            // Anti-aliasing is set before drawing; the order of the three calls keeps the arrows
            // above the dial and the legend above both.
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            this.drawAll(pe.Graphics);
            this.drawAllPhasors(pe.Graphics);
            this.drawLegend(pe.Graphics);
        }
        
        private int init()
        {
            // Left and top are set before Width and Height, because changing the size runs
            // OnResize, which reads them. A 260-pixel dial gives a 380x300 panel.
            this.BigCircleLeft = 20;
            this.BigCircleTop = 20;
            this.BigCircleRect = new Rectangle(this.BigCircleLeft, this.BigCircleTop, 260, 260);
            this.Width = this.BigCircleRect.Width+this.BigCircleLeft+100;
            this.Height = this.BigCircleRect.Height+40;

            this.PhasorAnchorWidth = 8;
            this.PhasorAnchorHeight = 10;
            this.BigCircleR = this.BigCircleRect.Width/2;
            this.dashLeftLen = 20;

            this.BigCircleLabelsColor = Color.White;
            this.BigCircleDashesColor = Color.MidnightBlue;

            this.MaxPhasorValue = 0f;

            this.center = new Point(this.BigCircleLeft+this.BigCircleR,this.BigCircleTop+this.BigCircleR);

            return 1;
        }

        private int addBigCircle(Graphics g, Rectangle rect)
        {
            bool applySampleDrawer = false;

            // With the flag fixed at false, the dial is filled by the else branch: a path gradient
            // with a white centre, clipped to the circle.
            if(applySampleDrawer)
            {
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(rect);
                PathGradientBrush pthGrBrush = new PathGradientBrush(path);		
                pthGrBrush.CenterColor = Color.Blue;
                pthGrBrush.SurroundColors = new Color[]{Color.White};
                g.FillEllipse(pthGrBrush, rect);
            }
            else
            {
                GraphicsPath path = new GraphicsPath();
                path.AddEllipse(rect);
                PathGradientBrush pthGrBrush = new PathGradientBrush(path);		
                pthGrBrush.CenterColor = Color.White;
                g.FillEllipse(pthGrBrush, rect);
                pthGrBrush.Dispose();
                path.Dispose();
            }
            
            return 1;
        }

        private int drawAll(Graphics g)
        {
            this.addBigCircle(g, BigCircleRect);
            this.addBigCircleDashes(g,15,0);

            return 1;
        }
        
        /// <summary>
        /// Draws a tick every stepDegree degrees from radius R-dashLeftLen to R, with angles taken
        /// clockwise on screen since y grows downward. A tick is labelled 360 minus its angle, so
        /// the labels rise counter-clockwise, which matches the arrows drawn with y subtracted from
        /// the centre. With step 15 there are 24 ticks: the one at 15 degrees is labelled "345" and
        /// the screen bottom "270".
        /// </summary>
        private int addBigCircleDashes(Graphics g, int stepDegree, int startDegree)
        {
            int start = 0;
            for (int i=startDegree; i<startDegree+360; )
            {
                float x1 = (float)(this.center.X+(this.BigCircleR-this.dashLeftLen)*Math.Cos(i*Math.PI/180));
                float y1 = (float)(this.center.Y+(this.BigCircleR-this.dashLeftLen)*Math.Sin(i*Math.PI/180));
                float x2 = (float)(this.center.X+this.BigCircleR*Math.Cos(i*Math.PI/180));
                float y2 = (float)(this.center.Y+this.BigCircleR*Math.Sin(i*Math.PI/180));

                g.DrawLine(
                    new Pen(BigCircleDashesColor),
                    x1,
                    y1, 
                    x2, 
                    y2);

                SolidBrush brush = new SolidBrush(BigCircleLabelsColor);
                Font font = new Font("Arial", 8);

                string drawString = "";	

                if(start == 0)
                {
                    drawString = "0";
                }
                else
                {
                    drawString = (360-start).ToString();
                }
                // i has already moved one step when the quadrant tests below run, so they test the
                // next tick's angle: the tick at 255 degrees (i now 270) takes the x-20, y-10
                // offset.
                start += stepDegree;
                i = i+stepDegree;

                if(startDegree == 0)
                {
                    // With startDegree 0 the four axis labels get offsets of their own and skip
                    // the quadrant placement below.
                    if(drawString == "0" || drawString == "90" || drawString == "180" || drawString == "270")
                    {
                        if(drawString == "0") g.DrawString(drawString, font, brush,x2, y2-6); 
                        if(drawString == "90") g.DrawString(drawString, font, brush,x2-7, y2-12); 
                        if(drawString == "180") g.DrawString(drawString, font, brush,x2-22, y2-5); 
                        if(drawString == "270") g.DrawString(drawString, font, brush,x2-10, y2); 
                        continue; 
                    }
                }

                if(i>(270))
                {
                    g.DrawString(drawString, font, brush,x2, y2-10); 
                    continue;
                }
                    
                if((i>(180)))
                {
                    g.DrawString(drawString, font, brush,x2-20, y2-10); 
                    continue;
                }
            
                if((i>(90)))
                {
                    g.DrawString(drawString, font, brush,x2-20, y2); 
                    continue;
                }
                    
                g.DrawString(drawString, font, brush,x2, y2); 
            }                     
            return 1;
        }  
        
        private void track1_scroll(object sender, EventArgs e)
        {
            this.Invalidate();
        }
        
        /// <summary>
        /// Returns how many times the largest magnitude is larger than this set's magnitude at
        /// currentEX, formatted to one decimal. With a largest magnitude of 10 and a sample at
        /// (3,4), the magnitude is 5 and the result is "2.0". The index is not checked here, so an
        /// out-of-range currentEX throws.
        /// </summary>
        public string CalcVectorMultFactor(BvSamples sample,out float val)
        {
            float x0 = sample.PhaseXValues[this.currentEX];
            float y0 = sample.PhaseYValues[this.currentEX];

            float wynik = (float)Math.Sqrt((x0*x0)+(y0*y0));
            val = this.MaxPhasorValue/wynik;
            // A zero magnitude makes the float division infinite, or NaN when the largest is zero
            // too. In that case a message is returned instead of a number, and val stays as it is.
            if(Single.IsInfinity(val) || Single.IsNaN(val))
                return "Zbyt mała wartość by przeskalować";
            return val.ToString("0.0");
        }

        private int drawAllPhasors(Graphics g)
        {
            if(charts != null)
            {
              // If several drawn sets are marked Pin, the loop keeps going and the last one's
              // angle is used.
              double pinAngle = 0;
              for(int i=0; i<charts.Count; i++)
              {
                    if((charts[i].DrawPhasor == true) && (charts[i].Pin == true))
                    {                        
                        pinAngle = charts[i].GetAngle(currentEX);                     
                    }
              }
              for(int i=0; i<charts.Count; i++)
              {
                    if(charts[i].DrawPhasor == true)
                    {
                        try
                        {
                            float x0 = charts[i].PhaseXValues[this.currentEX];
                            float y0 = charts[i].PhaseYValues[this.currentEX];
                            // For a nonzero reference angle, MoveByAngle gets -pinAngle and
                            // supplies the coordinates through its out parameters in place of the
                            // raw ones.
                            if(pinAngle != 0)
                            {
                                charts[i].MoveByAngle (currentEX,-pinAngle, out x0, out y0);
                            }

                            // Any exception while reading or drawing one set, such as currentEX
                            // outside its arrays, is ignored, so that set is skipped and the rest
                            // are still drawn.
                            this.drawPhasor(g, x0, y0, this.MaxPhasorValue, charts[i].samplePen.Color, charts[i].MultFactor, charts[i].Name, charts[i].Pin);
                        }
                        catch(Exception){}	
                    }
                }
            } 
            return 1;
        }
        
        public void AddChart(BvSamples sample)
        {
            this.charts.Add(sample);
            // The largest magnitude is rebuilt from zero over every sample of every set marked for
            // drawing, not just at currentEX, so arrows keep one scale when the index changes.
            this.MaxPhasorValue = 0;
            for(int i=0; i<charts.Count; i++)
            {
                if(this.charts[i].DrawPhasor == true)
                {
                    getMaxPhasorValue(ref this.MaxPhasorValue, this.charts[i].PhaseXValues, this.charts[i].PhaseYValues);
                }
            }
            setMaxPhasorValue(this.MaxPhasorValue);        
        }
        
        private void getMaxPhasorValue(ref float maxPhasorValue, float[] tabx, float[] taby)
        {
            // Walks tabx by index, so taby must be at least as long.
            for(int i=0; i<tabx.Length; i++)
            {
                float xval = (float)Math.Sqrt((tabx[i]*tabx[i])+(taby[i]*taby[i]));
                maxPhasorValue = maxPhasorValue > xval ? maxPhasorValue : xval;
            }
        }
        
        private int drawPhasor(Graphics g, float x0, float y0, float maxValue, Color phasorColor, float multFactor, string name, bool pin)
        {
            System.Drawing.Drawing2D.GraphicsPath arrowPath = new System.Drawing.Drawing2D.GraphicsPath();
  
            float angle;
            // The angle is computed in degrees from atan, with x = 0 set to plus or minus 90. For
            // x < 0, 180 is subtracted to move to the correct half-plane: (-1,1) gives atan -45,
            // then -225, which points the same way as 135.
            if(x0 != 0)
                angle = (float)(180/Math.PI*Math.Atan(y0/x0));
            else
                angle = y0 < 0 ? -90 : 90;

            if(x0 < 0)
                angle -= 180;

            float spotX3;
            float spotY3;

            float magnitude = (float)Math.Sqrt((x0*x0)+(y0*y0));
            // The tip is scaled by (BigCircleR-dashLeftLen)/maxValue and then by multFactor, and y
            // is subtracted from the centre so that positive y points up. With R 130, ticks 20, a
            // largest magnitude of 10 and a factor of 1, (5,0) ends 55 pixels right of the centre.
            float phasorSeg = (magnitude/maxValue)*(this.BigCircleR-this.dashLeftLen);//[px]
            x0 = (((BigCircleR-this.dashLeftLen)*x0)/maxValue)*multFactor;
            y0 = (((BigCircleR-this.dashLeftLen)*y0)/maxValue)*multFactor;
            x0 = this.center.X+x0;
            y0 = this.center.Y-y0;

            // The arrowhead base sits on the shaft, PhasorAnchorHeight pixels back from the tip,
            // because (phasorSeg - height/multFactor) * multFactor equals phasorSeg*multFactor -
            // height.
            spotX3 = (float)(this.center.X + (Math.Cos(angle*Math.PI/180)*(phasorSeg-this.PhasorAnchorHeight/multFactor))*multFactor);
            spotY3 = (float)(this.center.Y - (Math.Sin(angle*Math.PI/180)*(phasorSeg-this.PhasorAnchorHeight/multFactor))*multFactor);


            // (sin, cos) times half the anchor width is perpendicular to the on-screen direction
            // (cos, -sin); integer division makes the half width 8/2 = 4.
            float spotX4 = (float)(Math.Sin(angle*Math.PI/180)*(this.PhasorAnchorWidth/2));
            float spotY4 = (float)(Math.Cos(angle*Math.PI/180)*(this.PhasorAnchorWidth/2));
      
            // A pinned set gets a 2-pixel shaft, matching its bold name in the legend.
            float penWidth = 1;
            if(pin)
                penWidth = 2;
            Pen phasorPen = new Pen(phasorColor,penWidth);
            g.DrawLine(phasorPen, this.center.X, this.center.Y, (int)x0, (int)y0);

            // The triangle joins the two base corners and runs from the tip to each of them; the
            // path is both outlined and filled with the set colour.
            arrowPath.AddLine(spotX3+spotX4,
                spotY3+spotY4,
                spotX3-spotX4,
                spotY3-spotY4);

            arrowPath.AddLine(x0, y0, spotX3+spotX4, spotY3+spotY4);
            arrowPath.AddLine(x0, y0, spotX3-spotX4, spotY3-spotY4);
            arrowPath.AddLine(x0, y0, x0, y0);

            //drawText
            if(this.DrawTexts == true)
            {
                SolidBrush textBrush = new SolidBrush(phasorColor);
                g.DrawString(name, this.font,textBrush,x0+10,y0);
                textBrush.Dispose();
            }
            
            //drawPhasorAnchor
            SolidBrush anchorBrush = new SolidBrush(phasorColor);
            g.DrawPath(phasorPen, arrowPath);
            g.FillPath(anchorBrush, arrowPath);
            anchorBrush.Dispose();
            phasorPen.Dispose();
            arrowPath.Dispose();
            
            return 1;
        }
        
        /// <summary>
        /// Draws a ring every rStep pixels up to maxR and labels its radius above the centre and to
        /// its right. With rStep 25 and maxR 110, steps is 4, so rings of 25, 50, 75 and 100 are
        /// drawn.
        /// </summary>
        private int drawGrid(Graphics g, float rStep, float maxR)
        {
            SolidBrush brush = new SolidBrush(Color.White);
            Font font = new Font("Arial", 8);
            string drawString = "";
            int steps = (int)(maxR/rStep);
            float r;
            for(int i=1; i<=steps; i++)
            {
                r = i*rStep;
                drawString = r.ToString();
                g.DrawArc(new Pen(Color.White), (float)(this.center.X-r),(float)(this.center.Y-r),(float)2*r,(float)2*r,(float)0,(float)360);
                g.DrawString(drawString, font, brush, (float)this.center.X-4, (float)this.center.Y-r-12);
                g.DrawString(drawString, font, brush, (float)(this.center.X+r), (float)this.center.Y);				
            }
            return 1;
        }
        
        /// <summary>
        /// Tries 1, 2 and 5 times a power of ten, starting at 10^0, and returns the first that fits
        /// into the absolute value at least once. A value of 37 returns 1 at once, while 0 finds
        /// none in ten decades and gives -1.
        /// </summary>
        private long roundValue(long value)
        {
            value = Math.Abs(value);          
            int[] arrSizes = {1, 2, 5};
            int exponent = 0;
            long temp = (long)(Math.Pow(10,exponent));
            long round = value % temp ;
            bool bFound = false;
            int i = 10;
            while (!bFound && (i--) > 0)
            {
                for (int j=0; j<arrSizes.Length; j++)
                {
                    round = value / (int)(arrSizes[j]*Math.Pow(10,exponent));
                    if (round > 0)
                        return (long)(arrSizes[j]*Math.Pow(10,exponent));
                }
                exponent++;
            }

            return -1;
        }
        
        /// <summary>
        /// Turns a radius r in pixels into the value it stands for, r*max/maxR, rounded to one
        /// decimal away from zero. With r 50, maxR 100 and a largest real part of 7.2, the real
        /// label reads 3.6, placed r pixels right of the centre; the imaginary label goes r pixels
        /// above it.
        /// </summary>
        private int drawImAndReLabels(Graphics g, float r, float maxR, float maxImValue, float maxReValue)
        {
            SolidBrush brush = new SolidBrush(Color.Orange);
            Font font = new Font("Arial", 8);
            string drawStringRe = "";
            string drawStringIm = "";
            float ImValue = r*maxImValue/maxR;
            float ReValue = r*maxReValue/maxR;
            ImValue = (float)Math.Round((double)ImValue,1,MidpointRounding.AwayFromZero);
            ReValue = (float)Math.Round((double)ReValue,1,MidpointRounding.AwayFromZero);
            drawStringRe = ReValue.ToString();
            drawStringIm = ImValue.ToString();
            g.DrawString(drawStringRe, font, brush, (float)this.BigCircleLeft+(float)this.BigCircleR+(float)r, (float)this.BigCircleTop+(float)this.BigCircleR);				
            g.DrawString(drawStringIm, font, brush, (float)this.BigCircleLeft+(float)this.BigCircleR, (float)this.BigCircleTop+(float)this.BigCircleR-(float)r);	
            return 1;
        }
        
        private int setMaxPhasorValue(float maxPhasorValue)
        {
            this.MaxPhasorValue = maxPhasorValue;
            return 1;
        }
        
        private int drawLegend(Graphics g)
        {
            Color legendColor = Color.Black;
			
            // The legend starts 10 pixels past the dial's right edge, or at Width-150 if that is
            // further right. For R 130 the dial ends at 290, so the legend starts at 300, which
            // beats 380-150 = 230.
            int legendLength = this.BigCircleLeft+2*this.BigCircleR+10;
            int legendTop = 10;
            int legendLeft = legendTop+legendLength;
            if(legendLeft < (this.Width-150))
                legendLeft = this.Width-150;

            int legendHeight =5;

            // The white background is 10 pixels tall plus 14 per set marked for drawing, matching
            // the 14-pixel row spacing below.
            int itemHeight = 10;
            if(this.charts != null)
            {
                for(int i=0;i<charts.Count;i++)
                {
                    if(charts[i].DrawPhasor == true)
                    {
                        itemHeight += 14;
                    }
                }
            }
            SolidBrush backgroundBrush = new SolidBrush(Color.White);
            g.FillRectangle(backgroundBrush, (float)legendLeft, (float)legendHeight,(float)(this.Width-legendLeft-5),(float)itemHeight);

            SolidBrush brush = new SolidBrush(legendColor);

            Font font = new Font("Arial", 8);			
            Font bFont = new Font("Arial", 8,System.Drawing.FontStyle.Bold);
            
            if(this.charts != null)
            {
                float step = 0;
                for(int i=0;i<charts.Count;i++)
                {
                    if(charts[i].DrawPhasor == true)
                    {
                        // The brush is replaced for each row so every name is drawn in the colour
                        // of its set's pen, and pinned names use the bold font.
                        brush.Dispose();
                        brush = new SolidBrush(charts[i].samplePen.Color);
                        if(charts[i].Pin)
                        {
                            g.DrawString(charts[i].Name, bFont, brush, (float)legendLeft, (float)legendHeight+5+step);
                        }
                        else
                        {
                            g.DrawString(charts[i].Name, font, brush, (float)legendLeft, (float)legendHeight+5+step);
                        }
                        step += 14;
                    }
                }
            }
            backgroundBrush.Dispose();
            brush.Dispose();
            font.Dispose();
            bFont.Dispose();

            return 1;
        }
    }
}
