using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using System.Runtime.InteropServices;
using Lassalle.Flow;

// api para imprimir
public sealed class MetafilePrinter
{
    // documento
    private System.Drawing.Printing.PrintDocument pdoc = new System.Drawing.Printing.PrintDocument();
    
    private PageSetupDialog psd = new PageSetupDialog();
    private PrintDialog pd = new PrintDialog();
    private PrintPreviewDialog ppd = new PrintPreviewDialog();
    /// <summary>
    /// Shared by print, preview and the count methods; every public entry point re-exports it
    /// before use.
    /// </summary>
    private System.Drawing.Imaging.Metafile mf;
    
    /// <summary>
    /// Starts true from InitImportType, so a new printer fits the whole diagram onto one page until
    /// SetFitToPage(false) is called.
    /// </summary>
    private bool printAll = false;
    
    /// <summary>
    /// Tiling state read by pdoc_PrintPage; it must be set before Print or a preview, and is reset
    /// when the last page is done.
    /// </summary>
    private int iPageCurrent = 0;
    private int iTotalPage = 0;
    private int iPageStart = 0;
    
    private float fMetafileX = 0;
    private float fMetafileY = 0;

    public MetafilePrinter()
    {
        InitImportType();
    }

    // establece si el diagrama se ajusta a una sola página
    public void SetFitToPage(bool all)
    {
        this.printAll = all;
    }

    // devuelve si el diagrama se ajusta a una sola página
    public bool GetFitToPage()
    {
        return printAll;
    }
    
    // imprimiendo
    public void PrintFlow(AddFlow flow)
    {
        // exportamos en modo de página
        mf?.Dispose();
        mf = flow.ExportMetafile(false, false, true, true);
        
        // imprime todas
        if (printAll)
        {
            // settings
            this.iTotalPage = 1;
            // A single page leaves no range for the user to pick from.
            this.pd.AllowSomePages = false;
            
            if (pd.ShowDialog() == DialogResult.OK)
			{
				// imprimimos
                pdoc.Print();
			}
        }
        else {
            // recuperamos el número de páginas
            this.iTotalPage = GetTotalPage(pdoc, mf);
            
            // settings
            this.pd.AllowSomePages = true;
            this.pd.PrinterSettings.ToPage = this.iTotalPage;
            
            if (pd.ShowDialog() == DialogResult.OK)
			{
				// en principio se imprime la primera página
				this.iPageCurrent = 1;
				
				// desplazamiento
                this.fMetafileX = 0;
                this.fMetafileY = 0;
				
				// With SomePages, iTotalPage turns into the number of pages to emit; for example,
				// FromPage 3 and ToPage 5 give 3 pages starting at 3.
				switch (pd.PrinterSettings.PrintRange)
				{
					case PrintRange.AllPages:
						this.iPageStart = 1;
						break;
					case PrintRange.SomePages:
						this.iPageStart = pd.PrinterSettings.FromPage;
						this.iTotalPage = pd.PrinterSettings.ToPage-this.iPageStart+1;
						break;
				}

				// imprimimos
                pdoc.Print();
			}
        }
    }
    
    // previsualizar con PrintPreviewDialog
    public void ShowPreview(AddFlow flow)
    {
        // exportamos
        mf?.Dispose();
        mf = flow.ExportMetafile(false, false, true);
        
        // In fit-to-page mode no tiling state is needed, because pdoc_PrintPage ends after one
        // page.
        if (!printAll)
        {
            // recuperamos el número de páginas
            this.iTotalPage = GetTotalPage(pdoc, mf);
            
            // en principio se imprime la primera página
            this.iPageCurrent = 1;
            
            // página inicial
            this.iPageStart = 1;
            
            // desplazamiento
            this.fMetafileX = 0;
            this.fMetafileY = 0;
        }
		
		ppd.ShowDialog();
    }

    // abre el cuadro de configuración de la página
    public bool ShowPageSetup()
    {
        // guardamos márgenes originales
        System.Drawing.Printing.Margins originals = psd.PageSettings.Margins;
        // The dialog is assumed to show hundredths of an inch as millimetres on metric systems, so
        // the margins are converted first to keep their physical size.
        if (IsMetric())
        {
            // las medidas del cuadro están en decimas de mm
            psd.PageSettings.Margins = PrinterUnitConvert.Convert(
				psd.PageSettings.Margins, 
				PrinterUnit.Display, 
				PrinterUnit.TenthsOfAMillimeter
			);
        }
        
        // mostramos el cuadro
        if (psd.ShowDialog() != DialogResult.OK)
        {
            // restauramos los márgenes
            psd.PageSettings.Margins = originals;
            // Cancelling restores the margins as they were before the metric conversion.
            return false;
        }
        
        return true;
    }
    
    // devuelve el número total de páginas que debería tener
    // el fichero al exportarlo
    public int CountPages(AddFlow flow)
    {
        mf?.Dispose();
        mf = flow.ExportMetafile(false, false, true, true);
        return GetTotalPage(pdoc, mf);
    }
    
    // devuelve el número total de páginas que debería tener
    // el fichero al exportarlo teniendo en cuenta las variables
    // miembro TotalCol y TotalRow
    public int	GetPageGrid(AddFlow flow, ref int TotalCol, ref int TotalRow)
    {
		// This export and the one in ShowPreview pass three arguments, while the others pass four.
		mf?.Dispose();
		mf = flow.ExportMetafile(false, false, true);
        int ret = GetTotalPage(pdoc, mf);
        
        // recuperamos el número de columnas y filas
        TotalCol = this.TotalCol;
        TotalRow = this.TotalRow;
        
        return ret;
    }
    
    // devuelve el tamaño del documento en pixels
    public SizeF GetPrintSize(AddFlow flow)
    {
        mf?.Dispose();
        mf = flow.ExportMetafile(false, false, true, true);
        return GetPrintSize(pdoc, mf);
    }
    
    // controla la impresión
    private void pdoc_PrintPage(object sender, PrintPageEventArgs e)
    {
        #region No page mode
        if (printAll)
        {
            Graphics gr = e.Graphics;
            // A negative clip origin is taken to mean preview rendering, where MarginBounds can be
            // used directly.
            RectangleF rec = gr.VisibleClipBounds;
            RectangleF destRect;
            
            // comprobamos si se trata de una vista previa
            if (rec.X < 0) {
                destRect = e.MarginBounds;
            }
            else {
                // el papel bueno no está centrado con respecto al cliente
                // que hace de previo rendering
                float leftX = e.MarginBounds.Left - (e.PageBounds.Width - gr.VisibleClipBounds.Width)/2;
                float topY = e.MarginBounds.Top - (e.PageBounds.Height - gr.VisibleClipBounds.Height)/2;
                destRect = new RectangleF(leftX, topY,
                    e.MarginBounds.Width, e.MarginBounds.Height);
            }
            
            // pintamos el metafile
            DrawImageToFit(gr, mf, destRect);
            
            // pintamos el marco para saber por dónde va
            Rectangle rcaux = Rectangle.Round(destRect);
            rcaux.Inflate(1, 1);
            // Dashed frame drawn 1 unit outside the target area.
            Pen pen = new Pen(Color.Black);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            gr.DrawRectangle(pen, rcaux);
            pen.Dispose();
            
            // no queremos nada más
            e.HasMorePages = false;
        }
        #endregion
        #region Page mode
        else
        {
            // resolución de salida
            float dpiX = mf.GetMetafileHeader().DpiX;
            float dpiY = mf.GetMetafileHeader().DpiY;

            // pintamos
            if (iPageCurrent >= iPageStart)
			{
				Graphics gr = e.Graphics;
                RectangleF rec = gr.VisibleClipBounds;
                RectangleF destRect;
                
                // comprobamos si se trata de una vista previa
                if (rec.X < 0) {
                    destRect = e.MarginBounds;
                }
                else {
                    // el papel bueno no está centrado con respecto al cliente
                    // que hace de previo rendering
                    float leftX = e.MarginBounds.Left - (e.PageBounds.Width - gr.VisibleClipBounds.Width)/2;
                    float topY = e.MarginBounds.Top - (e.PageBounds.Height - gr.VisibleClipBounds.Height)/2;
                    destRect = new RectangleF(leftX, topY,
                        e.MarginBounds.Width, e.MarginBounds.Height);
                }
                
                // pintamos el metafile
                RectangleF src = new RectangleF(fMetafileX, fMetafileY, destRect.Width, destRect.Height);
                // The offsets are in hundredths of an inch; multiplying by dpi/100 turns them into
                // metafile pixels. For example, 800 at 96 dpi gives 768 px.
                src.X = src.X*dpiX/100f;
                src.Y = src.Y*dpiY/100f;
                src.Width = src.Width*dpiX/100f;
                src.Height = src.Height*dpiY/100f;
                gr.DrawImage(mf, destRect, src, GraphicsUnit.Pixel);
				
				// pintamos el marco para saber por dónde va
				Rectangle rcaux = Rectangle.Round(destRect);
				rcaux.Inflate(1, 1);
				Pen pen = new Pen(Color.Black);
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
				gr.DrawRectangle(pen, rcaux);
				
				// paginador
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				string text = "Página " + iPageCurrent.ToString() + " de " + (this.TotalCol * this.TotalRow).ToString();
				Font font = new Font("Tahoma", 12F);
				gr.DrawString(text, font, Brushes.Black,
					rcaux.Left + rcaux.Width/2, 
					rcaux.Bottom + 4,
					sf);
				pen.Dispose();
				font.Dispose();
				sf.Dispose();
			}
			
			iPageCurrent++;
			
			// The page count runs from iPageStart, so the last page emitted is iPageStart +
			// iTotalPage - 1.
			e.HasMorePages = iPageCurrent < (iPageStart + iTotalPage);
			
			if (e.HasMorePages) {
                // obtenemos el tamaño del metafile escalado
                int mfw = (int)(mf.Width*100/dpiX);
                int mfh = (int)(mf.Height*100/dpiY);
				
				// comprobamos si queda por imprimir en horizontal
				if (fMetafileX + e.MarginBounds.Width < mfw) {
					fMetafileX += e.MarginBounds.Width;
				}
				// comprobamos si queda por imprimir en vertical
				else if (fMetafileY + e.MarginBounds.Height < mfh) {
					fMetafileX = 0;
					fMetafileY += e.MarginBounds.Height;
				}
			}
			else {
				// Reset after the last page so a repeated run, such as printing from the preview
				// window, starts again from the first tile.
				iPageCurrent = 1;
				iPageStart = 1;
				fMetafileX = 0;
				fMetafileY = 0;
                iTotalPage = GetTotalPage(pdoc, mf);
			}
        }
        #endregion
    }

    // devuelve el número total de páginas que debería tener
    // el fichero al exportarlo
    private int GetTotalPage(PrintDocument pdoc, Metafile mf)
    {
        // Stays 0 by 0 when the printable area has a zero side, which makes the page count 0.
        this.TotalCol = 0;
        this.TotalRow = 0;

        int TotalRow = 0, TotalCol = 0;
        int tw, th;
        Margins m;

        float dpiX, dpiY;

        int widthImage;
        int heightImage;

        // resolución de salida
        dpiX = mf.GetMetafileHeader().DpiX;
        dpiY = mf.GetMetafileHeader().DpiY;

        // obtenemos el tamaño del metafile escalado
        widthImage = (int)(mf.Width*100/dpiX);
        heightImage = (int)(mf.Height*100/dpiY);

        // obtenemos los bordes seleccionados
        m = psd.PageSettings.Margins;

        // tamaño del papel
        Rectangle g = psd.PageSettings.Bounds;
        tw = g.Width - m.Left - m.Right;
        th = g.Height - m.Top - m.Bottom;
        if (tw != 0 && th != 0)
        {
            // total columnas y filas
            TotalCol = widthImage / tw;
            if ((widthImage % tw) > 0)
                TotalCol += 1;
            TotalRow = heightImage / th;
            if ((heightImage % th) > 0)
                TotalRow += 1;

            this.TotalCol = TotalCol;
            this.TotalRow = TotalRow;
        }

        return TotalCol * TotalRow;
    }

    // devuelve el tamaño del documento en pixels
    private SizeF	GetPrintSize(PrintDocument pdoc, Metafile mf)
    {
        Margins m;

        float width, height;
        float dpiX, dpiY;

        // obtenemos los bordes seleccionados
        m = this.psd.PageSettings.Margins;

        // tamaño del papel(área imprimible)
        Rectangle g = psd.PageSettings.Bounds;
        width = g.Width - m.Left - m.Right;
        height = g.Height - m.Top - m.Bottom;

        // resolución de salida
        dpiX = mf.GetMetafileHeader().DpiX;
        dpiY = mf.GetMetafileHeader().DpiY;

        // Reverse conversion: the printable area in hundredths of an inch is turned into metafile
        // pixels.
        float iwidth = width * dpiX / 100f;
        float iheight = height * dpiY / 100f;
        
        return new SizeF(iwidth,iheight);
    }

    // pinta la imagen en la ventana y la escala para
    // que se ajuste (conserva la relación de aspecto)
    private void DrawImageToFit(Graphics gr, Metafile mf, RectangleF rf)
    {
        // obtenemos el tamaño de la imagen a mostrar
        SizeF sf = new SizeF(mf.Width, mf.Height);

        // hallamos el factor de escala
        float ratio = Math.Min(rf.Width / sf.Width, rf.Height / sf.Height);

        // escalamos la imagen
        sf.Width *= ratio;
        sf.Height *= ratio;

        // la pintamos
        gr.DrawImage(mf,
            rf.X + (rf.Width - sf.Width) / 2,
            rf.Y + (rf.Height - sf.Height) / 2,
            sf.Width, sf.Height);
    }
    #region Locale
    [DllImport("Kernel32")]
    private static extern int GetUserDefaultLCID();
    [DllImport("Kernel32", SetLastError=true, CharSet=CharSet.Auto)]
    private static extern int GetLocaleInfo(int Locale, int LCType, StringBuilder lpLCData, int cchData);
    #endregion
    // devuelve si estamos en un locale con medidas en milímetros
    private static bool IsMetric()
    {
        StringBuilder sb = new StringBuilder(0x0a);
        // LCType 0x0D is the measurement system. On failure, the .NET region setting is used
        // instead.
        if (GetLocaleInfo(GetUserDefaultLCID(), 0x0D, sb, sb.Capacity) == 0)
        {
            return RegionInfo.CurrentRegion.IsMetric;
        }

        // The Windows locale measurement value "0" means metric and "1" U.S. units.
        return sb.ToString() == "0";
    }
    #region Inicialización
    private void InitImportType()
    {
        // eventos de impresión de páginas
        pdoc.PrintPage += new PrintPageEventHandler(pdoc_PrintPage);
        
        // All three dialogs share one document so that page settings and the PrintPage handler
        // apply to print, preview and setup alike.
        psd.Document = pdoc;
        ppd.Document = pdoc;
        pd.Document = pdoc;
        
        // inicializamos por defecto
        pd.AllowSomePages = true;
		pd.PrinterSettings.FromPage = 1;
		pd.PrinterSettings.ToPage = pd.PrinterSettings.MaximumPage;
        
        this.printAll = true;
    }
    #endregion
    #region Get & Set
    // recupera los datos del cuadro de dialogo
    public System.Drawing.Printing.PageSettings GetPageSettings() 
    {
        return this.psd.PageSettings;
    }

    // establece los datos del cuadro de dialogo
    public void SetPageSettings(System.Drawing.Printing.PageSettings value) 
    {
        this.psd.PageSettings = value;
    }
    #endregion
    // Atributos
    private int TotalCol;
    private int TotalRow;
}
