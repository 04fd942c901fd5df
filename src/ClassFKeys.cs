namespace Comp
{
    /// <summary>
    /// Класс функциональных клавиш
    /// </summary>
    public class ClassFKeys
    {
        /// <summary>
        /// Функциональная клавиша открытия справочника компонентов
        /// </summary>
        public int OpenComp { get; set; }
        /// <summary>
        /// Функциональная клавиша открытия окна с остатками на складе
        /// </summary>
        public int OpenStock { get; set; }
        /// <summary>
        /// Функциональная клавиша окна товарной аналитики
        /// </summary>
        public int OpenLog { get; set; }
        /// <summary>
        /// Функциональная клавиша кнопки "Просмотр"
        /// </summary>
        public int MenuView { get; set; }
        /// <summary>
        /// Функциональная клавиша кнопки "Добавить"
        /// </summary>
        public int MenuAdd { get; set; }
        /// <summary>
        /// Функциональная клавиша кнопки "Найти"
        /// </summary>
        public int MenuFind { get; set; }
        /// <summary>
        /// Функциональная клавиша кнопки "Выбрать"
        /// </summary>
        public int MenuSelect { get; set; }
        /// <summary>
        /// Функциональная клавиша кнопки "Закрыть"
        /// </summary>
        public int MenuClose { get; set; }
        /// <summary>
        /// Функциональная клавиша открытия окна с Bill-of-Materials мод.DIS
        /// </summary>
        public int OpenBOM { get; set; }

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public ClassFKeys()
        {
            //Установка значений по умолчанию
            this.OpenComp = (int)System.Windows.Forms.Keys.C + (int)System.Windows.Forms.Keys.Alt;
            // A combination is the key code plus a modifier flag. Their bits do not overlap, so +
            // gives the same result as |. For example, Keys.C (67) + Keys.Alt (0x40000) = 262211.
            this.OpenStock = (int)System.Windows.Forms.Keys.F10;
            this.OpenLog = (int)System.Windows.Forms.Keys.L + (int)System.Windows.Forms.Keys.Control;
            this.MenuView = (int)System.Windows.Forms.Keys.V + (int)System.Windows.Forms.Keys.Alt;
            this.MenuAdd = (int)System.Windows.Forms.Keys.A + (int)System.Windows.Forms.Keys.Alt;
            this.MenuFind = (int)System.Windows.Forms.Keys.F + (int)System.Windows.Forms.Keys.Control;
            this.MenuSelect = (int)System.Windows.Forms.Keys.S + (int)System.Windows.Forms.Keys.Control;
            // Escape is stored with no modifier, so only a bare Escape matches.
            this.MenuClose = (int)System.Windows.Forms.Keys.Escape;
            this.OpenBOM = (int)System.Windows.Forms.Keys.B + (int)System.Windows.Forms.Keys.Alt;
        }

    }//Конец класса
}
