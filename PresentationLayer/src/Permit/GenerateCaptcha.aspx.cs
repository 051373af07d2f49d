/*
 * Renders the captcha text stored in the session as a 100x30 JPEG with a white background, bold
 * black text and a blue border, and writes it straight to the response. The response is cleared
 * first so only the image bytes go out, and the content type is set before the bitmap is saved
 * into the output stream.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

namespace PresentationLayer.Permit
{
    public partial class GenerateCaptcha : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear(); 
            int captchaHeight = 30;
            int captchaWidth = 100 ;
            Bitmap bmp = new Bitmap(captchaWidth,captchaHeight);
            RectangleF rect1 = new RectangleF(10, 5, 0, 0);
            Graphics graphics = Graphics.FromImage(bmp);
            graphics.Clear(Color.White);
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            // Convert.ToString turns a missing session value into an empty string, so the page
            // still returns a blank bordered image instead of failing. The text starts at (10, 5)
            // inside the 100x30 bitmap.
            graphics.DrawString(Convert.ToString(Session["captcha"]), new Font("Helvetica", 12, System.Drawing.FontStyle.Bold), Brushes.Black, rect1);
            // The border is inset by one pixel: width 98 and height 28 from (1, 1) end at x 99 and
            // y 29, the last column and row of the bitmap.
            graphics.DrawRectangle(new Pen(Color.Blue), 1, 1, captchaWidth - 2, captchaHeight - 2);
            graphics.Flush(); 
            Response.ContentType = "image/jpeg"; 
            bmp.Save(Response.OutputStream, System.Drawing.Imaging.ImageFormat.Jpeg); 
            graphics.Dispose(); 
            bmp.Dispose();
        }
    }

}
