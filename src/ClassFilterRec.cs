using System;

namespace Comp
{
    /// <summary>
    /// Класс запроса документов
    /// </summary>
    public class ClassFilterRec
    {
        private int _DocID;
        /// <summary>
        /// ID при фильтровке приходов по ID
        /// </summary>
        public int DocID
        {
            get { return _DocID; }
            set { _DocID = value; }
        }

        private int _CompID;
        /// <summary>
        /// ID компонента при фильтрации по компоненту
        /// </summary>
        public int CompID
        {
            get { return _CompID; }
            set { _CompID = value; }
        }

        private bool _IsPeriod;
        /// <summary>
        /// Активна ли фильтрация по периоду
        /// </summary>
        public bool IsPeriod
        {
            get { return _IsPeriod; }
            set { _IsPeriod = value; }
        }

        /// <summary>
        /// DTBegin and DTEnd are not set in the constructor and stay DateTime.MinValue until they
        /// are assigned. They only matter when IsPeriod is true.
        /// </summary>
        private DateTime _DTBegin;
        /// <summary>
        /// Начальная дата при фильтрации по периоду
        /// </summary>
        public DateTime DTBegin
        {
            get { return _DTBegin; }
            set { _DTBegin = value; }
        }

        private DateTime _DTEnd;
        /// <summary>
        /// Конечная дата при фильтрации по периоду
        /// </summary>
        public DateTime DTEnd
        {
            get { return _DTEnd; }
            set { _DTEnd = value; }
        }

        private string _Criteria;
        /// <summary>
        /// Критерий поиска
        /// </summary>
        public string Criteria
        {
            get { return _Criteria; }
            set { _Criteria = value; }
        }
       
        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ClassFilterRec()
        {
            // The numeric IDs start at zero and Criteria starts empty, not null.
            _DocID = 0;
            _CompID = 0;
            _IsPeriod = false;
            _Criteria = "";
        }
    }//Конец класса
}
