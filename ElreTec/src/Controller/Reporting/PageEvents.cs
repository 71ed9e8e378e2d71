/*
 * Stamps every finished PDF page with the same header table, a right-aligned page number and an
 * optional logo, using iTextSharp's end-of-page hook. The constructor fixes the header to the
 * document's content width once, so every page gets an identical header, and the passed table is
 * resized in place.
 */
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Devices;

namespace ElreTec.Controller.Reporting
{
    public class PageEvents : PdfPageEventHelper
    {
        private BaseFont _baseFont;

        private PdfPTable _header;

        private float _headerHeight;

        private System.Drawing.Image _logo;

        public PageEvents(Document document, BaseFont baseFont, PdfPTable header, System.Drawing.Image logo)
        {
            _baseFont = baseFont;
            _header = header;            
            // LockedWidth makes TotalWidth binding, and TotalHeight can only be measured once the
            // width is fixed.
            _header.TotalWidth = document.Right - document.Left;
            _header.LockedWidth = true;
            _headerHeight = _header.TotalHeight;
            _logo = logo;
        }
        public override void OnEndPage(PdfWriter writer, Document document)
        {
            // Document.Top plus TopMargin is the top edge of the page, so the header hangs down
            // into the top margin. The page number's baseline is 10 points below the content
            // bottom, right-aligned to the content edge.
            PdfContentByte cb = writer.DirectContent;
            // write header         
            _header.WriteSelectedRows(0, -1, 0, -1, document.Left, document.Top + document.TopMargin, cb);

            // write footer
            ColumnText.ShowTextAligned(cb, Element.ALIGN_RIGHT, Footer(document), document.Right, document.Bottom - 10, 0);

            //logo
            if (_logo != null)
            {
                // The logo is converted again on every page. ScaleToFit keeps its aspect ratio
                // within 75% of the content width and 50 points of height, and it is placed 10
                // points in from the left and 30 below the content bottom.
                iTextSharp.text.Image im = iTextSharp.text.Image.GetInstance(PdfCreator.ImageBytes(_logo));
                im.ScaleToFit(0.75f * (document.Right - document.Left), 50);
                im.SetAbsolutePosition(document.Left + 10, document.Bottom - 30);
                cb.AddImage(im);

            }
        }

        Phrase Footer(Document doc) 
        {         
            iTextSharp.text.Font helv = new iTextSharp.text.Font(_baseFont, 12);            

            Phrase p = new Phrase("Page " + doc.PageNumber, helv);            
            return p;
        }
    }
}
