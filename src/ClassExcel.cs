/*
 * Builds Excel workbooks through Office Interop for the program's documents and reports:
 * goods-received and goods-issued sheets, a repair act filled into a template, usage and write-off
 * lists, a stock list, a component directory and an order request. Every public method follows the
 * same path: start a hidden Excel instance, get its first worksheet, write values row by row
 * (usually a title, a header, one row per record and a totals row), then save a copy to the given
 * file name and quit Excel. The only shared state is the two fields holding the current sheet and
 * range, which each method reassigns before use. An exception raised while building or saving is
 * caught, Excel is shut down and false is returned instead of true.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using Microsoft.Office.Interop.Excel;

namespace Comp
{
	public class ClassExcel
	{
		/// <summary>
		/// Sheet of the export in progress. It is set right after the workbook is created or
		/// opened, and every later Range lookup in the same call goes through it.
		/// </summary>
		Worksheet WS;
		/// <summary>
		/// Scratch range reused for each cell or block being written. Every write first points it
		/// at a new address, so a value left from an earlier call is never read.
		/// </summary>
		Range R;

		/// <summary>
		/// Writes a goods-received sheet for Recs and saves it to fileName: the title carries
		/// Doc.DocN, row 3 holds the supplier and date, and a six-column table starts at row 5. Row
		/// amounts are Num times Price, computed here, and their sum goes into the totals row. For
		/// example, records 2 × 10.00 and 3 × 1.50 give 20.00 and 4.50 and a total of 24.50.
		/// </summary>
		public bool ExportNaP(string fileName, ClassDoc Doc, List<ClassRec> Recs)
		{
			// Accumulates every row amount. It stays 0 for an empty list, so the total cell then
			// reads 0.00.
			float summa = 0;
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				// A new Excel process is started for each call. If anything below throws, the catch
				// closes the workbook unsaved and quits that process.
				BlankAppl = new Application();
				// The instance runs hidden, and one starting sheet per new workbook keeps the file
				// to the single sheet this code fills.
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				// Type.Missing lets Excel create a plain new workbook with its defaults.
				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				// A range given by two corner addresses spans the whole rectangle, here A1:F1, so
				// merging it centres the title across all six table columns.
				R = WS.Range["A" + RecNum.ToString(),"F" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Value2 = "ПРИХОДНАЯ НАКЛАДНАЯ № " + Doc.DocN;
				// Row 2 stays empty as a gap. Row 3 puts the supplier on the left (A:B) and the
				// date on the right (D:F), and column C between them is left unmerged.
				RecNum=3;
				R = WS.Range["A" + RecNum.ToString(),"B" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Поставщик: " + Doc.ProviderName;
				R = WS.Range["D" + RecNum.ToString(),"F" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment= XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				// ToShortDateString follows the current culture, so the date text depends on the
				// machine's regional settings.
				R.Value2 = "Дата: " + Doc.Data.ToShortDateString();
				RecNum = 5;

				// Setting ColumnWidth on a single cell widens its whole column, so these header
				// steps also fix the layout of every data row below.
				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(),"B" + RecNum.ToString()];
				R.Value2 = "Наименование";
				R.ColumnWidth = 28f;
				R = WS.Range["C" + RecNum.ToString(),"C" + RecNum.ToString()];
				R.Value2 = "Производитель";
				R.ColumnWidth = 20f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Кол-во";
				R.ColumnWidth = 8f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Цена";
				R.ColumnWidth = 10f;
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Value2 = "Сумма";
				R.ColumnWidth = 12f;
				// Styling is applied to the full header span after the captions are written, so
				// one pass centres and bolds all six and draws lines above and below them.
				R = WS.Range["A" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

				// RecNum is increased before anything is written, so the first record lands on row
				// 6 directly under the header at row 5, and record i ends on row 6 + i.
				for (int i = 0; i < Recs.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// SN is read from each record, not computed from i, so column A shows whatever
					// numbers the records carry, in list order.
					R.Value2 = Recs[i].SN.ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.Name;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.ManufactName;
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].Num.ToString();
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					// Price and amount are written as strings with two decimals in the current
					// culture, e.g. 12.5 becomes "12.50" with the culture's decimal separator.
					R.Value2 = Recs[i].Price.ToString("0.00");
					// The amount is recomputed from Num and Price rather than read from the
					// record. The same value feeds both the cell and the running total, so the
					// total equals the sum of the unrounded row amounts.
					float am = Recs[i].Num * Recs[i].Price;
					R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.Value2 = am.ToString("0.00");
					summa += am;
				}
				// With an empty list this is row 6, so the totals row sits straight under the
				// header.
				RecNum++;
				// The label is merged across A to E so that the total sits alone under the Сумма
				// column F.
				R = WS.Range["A" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Итого на сумму:";
				// The total uses the same two-decimal format as the row amounts.
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				R.Value2 = summa.ToString("0.00");

				// Only a top border is drawn over the totals row, closing the data block. Data
				// rows themselves get no borders.
				R = WS.Range["A" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				// SaveCopyAs writes the workbook to fileName but leaves the workbook itself
				// unsaved, which is why it can then be closed with SaveChanges false.
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				// Closes any workbooks still open in this instance, so Quit finds none left.
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				// Cleanup mirrors the success path: the workbook is discarded unsaved and the
				// Excel instance is told to quit. The null checks cover a failure before either
				// object existed, such as Excel not starting.
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				// The exception itself is dropped, so callers learn only that the export failed.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Follows the same flow as ExportNaP for an issued-goods sheet, but with seven columns. A
		/// Склад column is inserted at D, which shifts quantity, price and amount to E, F and G,
		/// and row 3 shows Doc.Vehicle.Name instead of a supplier. A null Vehicle or Comp throws
		/// inside the try, so the method returns false.
		/// </summary>
		public bool ExportNaR(string fileName, ClassDoc Doc, List<ClassRec> Recs)
		{
			float summa = 0;
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				// The title is merged over A:G to match the seven-column table.
				R = WS.Range["A" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Value2 = "РАСХОДНАЯ НАКЛАДНАЯ № " + Doc.DocN;
				RecNum=3;
				R = WS.Range["A" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "ТС: " + Doc.Vehicle.Name;
				// The date block moves to E:G so it stays right-aligned above the wider table.
				R = WS.Range["E" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				R.Value2 = "Дата: " + Doc.Data.ToShortDateString();
				RecNum = 5;

				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = "Наименование";
				R.ColumnWidth = 28f;
				R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.Value2 = "Производитель";
				R.ColumnWidth = 20f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Склад";
				R.ColumnWidth = 12f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Кол-во";
				R.ColumnWidth = 8f;
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Value2 = "Цена";
				R.ColumnWidth = 10f;
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.Value2 = "Сумма";
				R.ColumnWidth = 12f;
				R = WS.Range["A" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

				for (int i = 0; i < Recs.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].SN.ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.Name;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.ManufactName;
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					// StoreName comes from the component attached to each record, not from the
					// document.
					R.Value2 = Recs[i].Comp.StoreName;
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].Num.ToString();
					R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.Value2 = Recs[i].Price.ToString("0.00");
					// For example, Num 4 and Price 2.25 give 9 here, written as "9.00" in G and
					// added to summa.
					float am = Recs[i].Num * Recs[i].Price;
					R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.Value2 = am.ToString("0.00");
					summa += am;
				}
				RecNum++;
				// The label spans A:F so the total lands in G, the last column, under Сумма.
				R = WS.Range["A" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Итого на сумму:";
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				R.Value2 = summa.ToString("0.00");

				R = WS.Range["A" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				// Uses the same save-copy-then-discard sequence as ExportNaP.
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Fills the BlankAct.xls template found next to the executable instead of building a
		/// sheet. Fixed cells receive the document date, the vehicle's parent and own names, and
		/// the person's position and name, and records fill rows from 16 down. When WithPartNum is
		/// true, each component name in column B is followed by a space and its PartNumber. Only
		/// values are written here: no formatting, captions or totals.
		/// </summary>
		public bool ExportAct(string fileName, ClassDoc Doc, List<ClassRec> Recs, bool WithPartNum)
		{
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				// The full System.Windows.Forms name is needed because Application alone refers to
				// the Excel type in this file. StartupPath is the folder of the running
				// executable.
				string BlankDoc = System.Windows.Forms.Application.StartupPath + "\\BlankAct.xls";
				// The template is opened read-only, so this method never changes it. The filled
				// result reaches disk only through SaveCopyAs below.
				BlankBook = BlankAppl.Workbooks.Open(BlankDoc, 0, true, 5, "", "", false, XlPlatform.xlWindows, "", true, false, 0, true, false, false);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				// The addresses W1, K6, T6, B7 and K7 must match the template's layout, so moving
				// anything in BlankAct.xls means updating them here.
				R = WS.Range["W" + RecNum.ToString(), "W" + RecNum.ToString()];
				R.Value2 = Doc.Data.ToShortDateString();
				RecNum = 6;
				R = WS.Range["K" + RecNum.ToString(), "K" + RecNum.ToString()];
				R.Value2 = Doc.VehicleParentName;
				R = WS.Range["T" + RecNum.ToString(), "T" + RecNum.ToString()];
				R.Value2 = Doc.Vehicle.Name;
			
				RecNum = 7;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = Doc.Person.Position;
				R = WS.Range["K" + RecNum.ToString(), "K" + RecNum.ToString()];
				R.Value2 = Doc.Person.FIO;

				// Record rows start at 16 because RecNum is increased before each write, so item i
				// of Recs goes to row 16 + i.
				RecNum = 15;
				for (int i = 0; i < Recs.Count; i++)
				{
					RecNum++;
					string s=Recs[i].Comp.Name;
					// For example, Name "Filter" with PartNumber "123" gives "Filter 123". When
					// the flag is off, only the name is written.
					if (WithPartNum)
					{
						s += " " + Recs[i].Comp.PartNumber;
					}
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.Value2 = s;
					R = WS.Range["K" + RecNum.ToString(), "K" + RecNum.ToString()];
					R.Value2 = Recs[i].Comp.sUnit;
					R = WS.Range["M" + RecNum.ToString(), "M" + RecNum.ToString()];
					// Every record needs a Defect; a null one throws, and the whole act returns
					// false.
					R.Value2 = Recs[i].Defect.Name;
					R = WS.Range["P" + RecNum.ToString(), "P" + RecNum.ToString()];
					R.Value2 = Recs[i].ActionName;
					R = WS.Range["V" + RecNum.ToString(), "V" + RecNum.ToString()];
					R.Value2 = Recs[i].Num.ToString();
					R = WS.Range["AC" + RecNum.ToString(), "AC" + RecNum.ToString()];
					R.Value2 = Recs[i].Comp.VendorCode;
				}
				// As in the other exports, the filled template is saved as a copy under fileName
				// and then closed without saving.
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a spare-parts usage list from prepared ClassRecPrim rows: five columns under a
		/// header on row 3, numbering by position from 1, and a totals row that sums both
		/// quantities and amounts. Unlike the goods sheets, amounts come from each record's Summa
		/// rather than being computed from a price.
		/// </summary>
		public bool ExportPrim(string fileName, List<ClassRecPrim> Recs)
		{
			// Count and Summa accumulate the quantity and amount columns for the totals row. With
			// no records both stay 0.
			int Count = 0;
			float Summa = 0;
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				R = WS.Range["A" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Value2 = "ПРИМЕНЕНИЕ ЗАПАСНЫХ ЧАСТЕЙ";
				// There is no info row here, so the header sits on row 3 and the first record on
				// row 4.
				RecNum = 3;
				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = "Наименование запчасти";
				R.ColumnWidth = 28f;
				R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.Value2 = "Объект ремонта";
				R.ColumnWidth = 30f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Кол-во";
				R.ColumnWidth = 8f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Сумма";
				R.ColumnWidth = 12f;

				R = WS.Range["A" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;


				for (int i = 0; i < Recs.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// Row numbers are positional, i + 1, so they run 1, 2, 3 whatever the records
					// contain.
					R.Value2 = (i + 1).ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].CompName;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					// The repair-object column uses the vehicle's ReportName, while the other
					// exports use Name.
					R.Value2 = Recs[i].Vehicle.ReportName;
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.Value2 = Recs[i].Count.ToString();
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.Value2 = Recs[i].Summa.ToString("0.00");
					Count += Recs[i].Count;
					Summa += Recs[i].Summa;
				}
				RecNum++;
				// The label is merged only over A:C because both D (quantity) and E (amount) carry
				// totals. For example, rows with 2 and 3 pieces worth 10.00 and 4.50 give 5 and
				// 14.50.
				R = WS.Range["A" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Итого на сумму:";
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				R.Value2 = Count.ToString();
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				R.Value2 = Summa.ToString("0.00");
				R = WS.Range["A" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a nine-column write-off list for the records selected by Filter, with the
		/// filter's Criteria and DTBegin–DTEnd period on row 3. Price and amount cells show each
		/// record's own sPrice and sSumma text. The totals row is computed here from Num times
		/// Price, so the printed total comes from the numeric fields, not from the displayed
		/// strings.
		/// </summary>
		public bool ExportSpis(string fileName, ClassFilterRec Filter, List<ClassRec> Recs)
		{
			int Count = 0;
			float Summa = 0;
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				R = WS.Range["A" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Value2 = "СПИСАНИЕ ЗАПАСНЫХ ЧАСТЕЙ";
				RecNum = 3;
				R = WS.Range["A" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Объект ремонта: " + Filter.Criteria;
				R = WS.Range["F" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				// Both ends of the period are formatted with the current culture's short date.
				R.Value2 = "Период с " + Filter.DTBegin.ToShortDateString() + " по " + Filter.DTEnd.ToShortDateString() ;
				RecNum = 5;
				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = "Объект ремонта";
				R.ColumnWidth = 20f;
				R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.Value2 = "Дата";
				R.ColumnWidth = 12f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Наименование запчасти";
				R.ColumnWidth = 28f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Номер по каталогу";
				R.ColumnWidth = 20f;
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Value2 = "Производитель";
				R.ColumnWidth = 20f;
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.Value2 = "Кол-во";
				R.ColumnWidth = 8f;
				R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.Value2 = "Цена";
				R.ColumnWidth = 12f;
				R = WS.Range["I" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.Value2 = "Сумма";
				R.ColumnWidth = 12f;

				R = WS.Range["A" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;


				for (int i = 0; i < Recs.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].SN.ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Vehicle.Name;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// The date column uses the date of the document each record belongs to, so
					// every item in Recs needs a non-null Doc.
					R.Value2 = Recs[i].Doc.Data.ToShortDateString();
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.Name;
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.PartNumber;
					R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Recs[i].Comp.ManufactName;
					R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.Value2 = Recs[i].Num.ToString();
					R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					// NumberFormat "@" is set before the value so Excel stores the string as text
					// instead of converting it to a number.
					R.NumberFormat = "@";
					R.Value2 = Recs[i].sPrice;
					R = WS.Range["I" + RecNum.ToString(), "I" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.NumberFormat = "@";
					R.Value2 = Recs[i].sSumma;
					// Count adds quantities, and Summa adds Num × Price; for example, 2 × 7.5 adds
					// 15, which shows as 15.00 in the total.
					Count += Recs[i].Num;
					Summa += Recs[i].Num * Recs[i].Price;
				}
				RecNum++;
				R = WS.Range["A" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Итого:";
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.Font.Bold = true;
				R.Value2 = Count.ToString();
				R = WS.Range["I" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				// The total is also stored as text, matching the per-row amounts above it.
				R.NumberFormat = "@";
				R.Font.Bold = true;
				R.Value2 = Summa.ToString("0.00");
				R = WS.Range["A" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;


				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds a stock list dated today from ClassComponentEx items, in nine columns with the
		/// store name last. Each row shows the item's prepared sPrice and sAmount text, and the
		/// total is the float sum of the numeric Amount fields.
		/// </summary>
		public bool ExportVedNal(string fileName, List<ClassComponentEx> Stocks)
		{
			float summa = 0;
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				// These two application-wide options turn off Excel's error markers for numbers
				// stored as text and for formulas that omit adjacent cells. This keeps the
				// text-formatted number cells below from showing warning indicators.
				BlankAppl.ErrorCheckingOptions.NumberAsText = false;
				BlankAppl.ErrorCheckingOptions.OmittedCells = false;

				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				R = WS.Range["A" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Value2 = "ВЕДОМОСТЬ НАЛИЧИЯ";
				RecNum = 3;
				R = WS.Range["A" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				// The date comes from the system clock at export time, not from a document.
				R.Value2 = "Дата: " +DateTime.Now.Date.ToShortDateString();
				RecNum = 5;

				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = "Наименование";
				R.ColumnWidth = 28f;
				R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.Value2 = "Артикул";
				R.ColumnWidth = 20f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Каталожный номер";
				R.ColumnWidth = 20f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Производитель";
				R.ColumnWidth = 20f;
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Value2 = "Кол-во";
				R.ColumnWidth = 8f;
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.Value2 = "Цена";
				R.ColumnWidth = 10f;
				R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.Value2 = "Сумма";
				R.ColumnWidth = 12f;
				R = WS.Range["I" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.Value2 = "Склад";
				R.ColumnWidth = 20f;
				R = WS.Range["A" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

				for (int i = 0; i < Stocks.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Stocks[i].SN.ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Stocks[i].Name;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Stocks[i].VendorCode;
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Stocks[i].PartNumber;
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Stocks[i].ManufactName;
					R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Stocks[i].Num.ToString();
					R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.NumberFormat = "@";
					R.Value2 = Stocks[i].sPrice;
					R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					R.NumberFormat = "@";
					R.Value2 = Stocks[i].sAmount;
					R = WS.Range["I" + RecNum.ToString(), "I" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.NumberFormat = "@";
					R.Value2 = Stocks[i].StoreName;
					// The total adds the numeric Amount while the cell shows sAmount; for example,
					// amounts 10 and 2.5 give a total of "12.50".
					summa += Stocks[i].Amount;
				}
				RecNum++;
				// The label spans A:G, which puts the total in H under Сумма; column I (Склад)
				// stays blank on this row.
				R = WS.Range["A" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Итого на сумму:";
				R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignRight;
				R.NumberFormat = "@";
				R.Font.Bold = true;
				R.Value2 = summa.ToString("0.00");
				R = WS.Range["A" + RecNum.ToString(), "I" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Exports a component directory dated today: eight descriptive columns per component,
		/// numbered by position from 1. There are no totals, only a closing border under the last
		/// row.
		/// </summary>
		public bool ExportComps(string fileName, List<ClassComponent> Comps)
		{

			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				BlankAppl.ErrorCheckingOptions.OmittedCells = false;

				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				R = WS.Range["A" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Value2 = "СПРАВОЧНИК КОМПОНЕНТОВ";
				RecNum = 3;
				R = WS.Range["A" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
				R.Font.Bold = true;
				R.Value2 = "Дата: " + DateTime.Now.Date.ToShortDateString();
				RecNum = 5;

				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = "Наименование";
				R.ColumnWidth = 28f;
				R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.Value2 = "Артикул";
				R.ColumnWidth = 20f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Каталожный номер";
				R.ColumnWidth = 20f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Производитель";
				R.ColumnWidth = 20f;
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Value2 = "Склад";
				R.ColumnWidth = 16f;
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.Value2 = "Мин.запас";
				R.ColumnWidth = 15f;
				R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.Value2 = "Описание";
				R.ColumnWidth = 28f;
				R = WS.Range["A" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

				for (int i = 0; i < Comps.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = (i+1).ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Comps[i].Name;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Comps[i].VendorCode;
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Comps[i].PartNumber;
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Comps[i].ManufactName;
					R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.NumberFormat = "@";
					R.Value2 = Comps[i].StoreName;
					R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignRight;
					// MinQty is assigned as its own value rather than as formatted text, unlike
					// the amounts in the other exports.
					R.Value2 = Comps[i].MinQty;
					R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignLeft;
					R.Value2 = Comps[i].Description;
				}
				// With no components the border goes on row 6, directly under the header;
				// otherwise it goes on the row after the last component.
				RecNum++;
				R = WS.Range["A" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Builds an order request for Recs in which the line and vehicle names from Doc repeat on
		/// every row, with no totals. The header row is taller and wraps its text, so the long
		/// captions in G and H fit their narrow columns.
		/// </summary>
		public bool ExportBlankOrder(string fileName, ClassDoc Doc, List<ClassRecPrim> Recs)
		{
			Application BlankAppl = null;
			Workbook BlankBook = null;
			try
			{
				BlankAppl = new Application();
				BlankAppl.Visible = false;
				BlankAppl.SheetsInNewWorkbook = 1;
				BlankAppl.ErrorCheckingOptions.OmittedCells = false;

				BlankBook = BlankAppl.Workbooks.Add(Type.Missing);
				WS = (Worksheet)BlankBook.Worksheets[1];
				int RecNum = 1;
				R = WS.Range["A" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.MergeCells = true;
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				// Only the title gets size 16 and underline, on top of bold.
				R.Font.Size = 16;
				R.Font.Bold = true;
				R.Font.Underline = true;
				R.Value2 = "Заявка на заказ запчастей и расходных материалов";
				RecNum = 3;

				R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
				R.Value2 = "№ п/п";
				R.ColumnWidth = 6f;
				R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
				R.Value2 = "Наименование запчасти";
				R.ColumnWidth = 28f;
				R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
				R.Value2 = "Каталожный номер";
				R.ColumnWidth = 20f;
				R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
				R.Value2 = "Линия";
				R.ColumnWidth = 20f;
				R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
				R.Value2 = "Машина";
				R.ColumnWidth = 16f;
				R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
				R.Value2 = "Ед. изм.";
				R.ColumnWidth = 10f;
				R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
				R.Value2 = "Остаток на складе";
				R.ColumnWidth = 12f;
				// WrapText lets the caption break inside the 12-wide column, and the 30-point row
				// height set below gives the wrapped text room.
				R.WrapText = true;
				R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.Value2 = "Кол-во в заказ";
				R.ColumnWidth = 10f;
				R.WrapText = true;
				R = WS.Range["A" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
				R.RowHeight = 30f;
				R.Font.Bold = true;
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				R.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

				for (int i = 0; i < Recs.Count; i++)
				{
					RecNum++;
					R = WS.Range["A" + RecNum.ToString(), "A" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = (i+1).ToString();
					R = WS.Range["B" + RecNum.ToString(), "B" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].CompName;
					R = WS.Range["C" + RecNum.ToString(), "C" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].PartNumber;
					R = WS.Range["D" + RecNum.ToString(), "D" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// Every row shows the same line and vehicle taken from Doc, whatever the
					// record.
					R.Value2 = Doc.VehicleParentName;
					R = WS.Range["E" + RecNum.ToString(), "E" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Doc.Vehicle.Name;
					R = WS.Range["F" + RecNum.ToString(), "F" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].UnitName;
					R = WS.Range["G" + RecNum.ToString(), "G" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					// Column G holds the record's Count under the caption Остаток на складе, and H
					// holds its OrderCount. Both are assigned as values, not as formatted strings.
					R.Value2 = Recs[i].Count;
					R = WS.Range["H" + RecNum.ToString(), "H" + RecNum.ToString()];
					R.HorizontalAlignment = XlHAlign.xlHAlignCenter;
					R.Value2 = Recs[i].OrderCount;
				}
				RecNum++;
				R = WS.Range["A" + RecNum.ToString(), "H" + RecNum.ToString()];
				R.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
				R.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
				// Uses the same save-copy, close and quit sequence as the other exports; any
				// failure ends in the catch and returns false.
				BlankBook.SaveCopyAs(fileName);
				BlankBook.Close(false, null, null);
				BlankAppl.Workbooks.Close();
				if (BlankAppl != null)
				{
					BlankAppl.Quit();
				}

			}
			catch
			{
				if (BlankBook != null) BlankBook.Close(false, null, null);
				if (BlankAppl != null) BlankAppl.Quit();
				return false;
			}
			return true;
		
		}
	}
}
