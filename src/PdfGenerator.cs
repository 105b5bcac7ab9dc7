namespace Cylaza.Sysatro.PdfGenerator { }
