// Stand-in for HtmlRenderer.PdfSharp (not served here): PdfGenerator.GeneratePdf lays the HTML's text out on
// pages with PDFsharp, one line per block element or table row (cells separated by spaces), wrapped to the
// page width. No CSS and no images. Fonts: DejaVu Sans (Debian package fonts-dejavu-core).
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace TheArtOfDev.HtmlRenderer.PdfSharp
{
    public static class PdfGenerator
    {
        private const double LineHeight = 14;

        public static PdfDocument GeneratePdf(string html, PageSize pageSize, int margin)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            }

            string text = Regex.Replace(Regex.Replace(html ?? "", "\\s+", " "), "<(script|style|head)[^>]*>.*?</\\1>", "", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "</t[dh]>", " ", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<br[^>]*>|</(p|div|tr|li|h[1-6]|table|caption)>", "\n", RegexOptions.IgnoreCase);
            text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));

            var document = new PdfDocument();
            // Every line is drawn in this one regular 10-point face, so headings and bold text
            // look like body text here, whereas HtmlRenderer styles them from its default
            // stylesheet as larger or bold text.
            var font = new XFont("DejaVu Sans", 10);
            XGraphics graphics = null;
            PdfPage page = null;
            double y = 0;

            foreach (string line in text.Split('\n').Select(l => l.Trim()).Where(l => l != ""))
            {
                foreach (string part in Wrap(line, font, pageSize, margin))
                {
                    if (graphics == null || y + LineHeight > page.Height.Point - margin)
                    {
                        graphics?.Dispose();
                        page = document.AddPage();
                        page.Size = pageSize;
                        graphics = XGraphics.FromPdfPage(page);
                        y = margin;
                    }
                    graphics.DrawString(part, font, XBrushes.Black, new XRect(margin, y, page.Width.Point - 2 * margin, LineHeight), XStringFormats.TopLeft);
                    y += LineHeight;
                }
            }
            graphics?.Dispose();

            if (document.PageCount == 0)
            {
                document.AddPage().Size = pageSize;
            }
            return document;
        }

        private static IEnumerable<string> Wrap(string line, XFont font, PageSize pageSize, int margin)
        {
            var measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
            double width = PageSizeConverter.ToSize(pageSize).Width - 2 * margin;
            string current = "";

            foreach (string word in line.Split(' '))
            {
                string next = current == "" ? word : current + " " + word;
                if (current != "" && measure.MeasureString(next, font).Width > width)
                {
                    yield return current;
                    next = word;
                }
                current = next;
            }
            yield return current;
        }

        private class DejaVuFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo("DejaVuSans" + (isBold ? "-Bold" : "") + (isItalic ? (isBold ? "Oblique" : "-Oblique") : ""));
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
            }
        }
    }
}
