/*
 * Converts a workbook to PDF from the command line. Given an input and an output path, it starts
 * Excel through COM, opens the input, exports it to the output path and closes it without saving.
 * It returns 1 after a usage message when fewer than two arguments are given, and 0 after the
 * export; COM failures surface as unhandled exceptions.
 */
using System;

namespace priteMex
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("CaltaZo Converter");
                Console.WriteLine("(c) 2016 Contoso Utilities");
                Console.WriteLine("Usage : priteMex infile outfile");
                return 1;
            }
             
            // The instance is created from the CLSID alone, so the cast succeeds only if the
            // returned object answers for the Application interface.
            Microsoft.Office.Interop.Excel.Application excelApp = (Microsoft.Office.Interop.Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            object missing = System.Reflection.Missing.Value;
            excelApp.Visible = false;
            excelApp.ScreenUpdating = false;
            excelApp.DisplayAlerts = false;

            string inputpath = args[0];
            string outputpath = args[1];

            Microsoft.Office.Interop.Excel.Workbook workbook = excelApp.Workbooks.Open(inputpath, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing, missing);

            workbook.ExportAsFixedFormat(Microsoft.Office.Interop.Excel.XlFixedFormatType.xlTypePDF, outputpath, missing, missing, missing, missing, missing, missing, missing);

            // Marking the workbook saved keeps Close from treating it as changed.
            workbook.Saved = true;
            workbook.Close(Microsoft.Office.Interop.Excel.XlSaveAction.xlDoNotSaveChanges, missing, missing);
            workbook = null;
            excelApp.Quit();
            excelApp = null;

            return 0;
        }
    }
}
