using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

// Reads the six characters of a captcha image that Permit/GenerateCaptcha.aspx draws, for the tests that fill in
// the forms which ask for it. It draws candidate texts the way that page does (same size, font, position, and the
// same System.Drawing of this machine) and keeps those whose pixels come closest to the image.
// Usage: mono CaptchaReader.exe image.jpg  -> prints the text
static class Program
{
    const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
    const int Width = 100, Height = 30, Length = 6, Beam = 8;

    static int Main(string[] args)
    {
        float[,] image;
        using (var bmp = new Bitmap(args[0]))
            image = Gray(bmp);
        var beam = new List<string> { "" };
        for (int n = 0; n < Length; n++)
        {
            beam = beam.SelectMany(p => Alphabet.Select(c => p + c))
                .Select(t => new { Text = t, Score = Distance(image, Draw(t), n == Length - 1) })
                .OrderBy(x => x.Score).Take(Beam).Select(x => x.Text).ToList();
        }
        Console.WriteLine(beam[0]);
        return 0;
    }

    // The drawing of GenerateCaptcha.aspx.cs (without its frame, which is the same on every image).
    static float[,] Draw(string text)
    {
        using (var bmp = new Bitmap(Width, Height))
        using (var graphics = Graphics.FromImage(bmp))
        using (var font = new Font("Helvetica", 12, FontStyle.Bold))
        {
            graphics.Clear(Color.White);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.DrawString(text, font, Brushes.Black, new RectangleF(10, 5, 0, 0));
            graphics.Flush();
            return Gray(bmp);
        }
    }

    static float[,] Gray(Bitmap bmp)
    {
        var g = new float[Width, Height];
        for (int x = 0; x < Width; x++)
            for (int y = 0; y < Height; y++)
            {
                Color c = bmp.GetPixel(x, y);
                g[x, y] = (c.R + c.G + c.B) / 765f;
            }
        return g;
    }

    // Squared difference inside the frame, up to the last inked column of the candidate (all columns for a whole text).
    static double Distance(float[,] image, float[,] drawn, bool whole)
    {
        int right = Width - 3;
        if (!whole)
        {
            while (right > 2 && Enumerable.Range(3, Height - 6).All(y => drawn[right, y] > 0.9f))
                right--;
        }
        double sum = 0;
        for (int x = 3; x <= right; x++)
            for (int y = 3; y < Height - 3; y++)
            {
                double d = image[x, y] - drawn[x, y];
                sum += d * d;
            }
        return sum;
    }
}
