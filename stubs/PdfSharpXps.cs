// Stand-in for PdfSharp.Xps (PDFsharp's XPS-to-PDF converter, not served by any package registry; PDFsharp
// itself is): each page of the paginator is rendered to an image and drawn onto a PDF page of the page's size.
using System.IO;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace PdfSharp.Xps.XpsModel
{
    public static class XpsConverter
    {
        private const double Dpi = 192;

        public static PdfDocument Convert(DocumentPaginator paginator)
        {
            PdfDocument document = new PdfDocument();
            paginator.ComputePageCount();
            for (int i = 0; i < paginator.PageCount; i++)
            {
                DocumentPage page = paginator.GetPage(i);
                RenderTargetBitmap bitmap = new RenderTargetBitmap((int)(page.Size.Width * Dpi / 96), (int)(page.Size.Height * Dpi / 96), Dpi, Dpi, PixelFormats.Pbgra32);
                bitmap.Render(page.Visual);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                MemoryStream stream = new MemoryStream();
                encoder.Save(stream);
                stream.Position = 0;

                PdfPage pdfPage = document.AddPage();
                pdfPage.Width = XUnit.FromPresentation(page.Size.Width);
                pdfPage.Height = XUnit.FromPresentation(page.Size.Height);
                using (XGraphics graphics = XGraphics.FromPdfPage(pdfPage))
                {
                    graphics.DrawImage(XImage.FromStream(stream), 0, 0, pdfPage.Width.Point, pdfPage.Height.Point);
                }
            }
            return document;
        }
    }
}
