using System.Collections.Generic;

namespace Comp
{
    /// <summary>
    /// Period summaries: the turnover statement (Components), receipts by provider (Providers)
    /// and write-off statistics by repair object (Products), previewed or printed.
    /// </summary>
    public class FormOborot : FormPeriod
    {
        public enum enumKind { Components, Providers, Products }

        private enumKind Kind;

        public FormOborot(enumKind kind, ClassDB db, ClassConfig config)
            : base(db, config, new string[] { "Оборотная ведомость", "Поступления от поставщиков", "Статистика списаний" }[(int)kind])
        {
            Kind = kind;
        }

        protected override bool Report(bool print)
        {
            List<ClassRec> Recs = new List<ClassRec>();
            switch (Kind)
            {
                case enumKind.Components:
                    DB.RecsLoadByComponents(dtBegin.Value, dtEnd.Value, Recs);
                    ClassPrintOb Ob = new ClassPrintOb(Config);
                    return print ? Ob.Print(Period, Recs) : Ob.Preview(Period, Recs);
                case enumKind.Providers:
                    DB.RecsLoadByProviders(dtBegin.Value, dtEnd.Value, Recs);
                    ClassPrintPo Po = new ClassPrintPo(Config);
                    return print ? Po.Print(Period, Recs) : Po.Preview(Period, Recs);
                default: // Products
                    DB.RecsLoadByVehicles(dtBegin.Value, dtEnd.Value, Recs);
                    // The full name of a repair object (FullNameVehicle) is "parent / name".
                    foreach (ClassRec r in Recs) r.Doc.Vehicle.ParentName = DB.VehicleLoadName(r.Doc.Vehicle.Parent);
                    ClassPrintSp Sp = new ClassPrintSp(Config);
                    return print ? Sp.Print(Period, Recs) : Sp.Preview(Period, Recs);
            }
        }
    }
}
