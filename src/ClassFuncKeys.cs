/*
 * Maps the configurable hotkeys held in a ClassFKeys object to the program's functions and back.
 * CheckKey turns a pressed Keys value into an enumFunction by comparing it with each stored code
 * in turn. GetSymbolByFunction goes the other way and renders the stored code as text through
 * GetKeySymbols. SetKey writes a new code into the field for one function, and eFunctions lists
 * the nine assignable functions in the same order both switches use.
 */
using System;
using System.Windows.Forms;

namespace Comp
{
    /// <summary>
    /// Holds no state of its own: every method works on the ClassFKeys instance passed in, and the
    /// only static field is eFunctions. CheckKey returns on the first matching code in field order,
    /// so if two functions share a code the earlier one is always reported.
    /// </summary>
    public static class ClassFuncKeys
    {
        /// <summary>
        /// Возвращает имя комбинации клавиш
        /// </summary>
        /// <param name="key">код комбинации</param>
        /// <returns></returns>
        public static string GetKeySymbols(Keys key)
        {
            // Keys.KeyCode masks off the modifier bits, so only the base key is named; for example
            // Keys.C | Keys.Alt gives "C" here and becomes "Alt+C" below.
            string retStr = (key & Keys.KeyCode).ToString();

            // Each modifier is tested on its own and prepended, so later tests end up leftmost:
            // Alt, Ctrl and Shift together with C give "Shift+Ctrl+Alt+C". The extra
            // Keys.Modifiers mask changes nothing, since each modifier bit lies inside it.
            if (((int)key & (int)Keys.Modifiers & (int)Keys.Alt) != 0)
                retStr = @"Alt+" + retStr;

            if (((int)key & (int)Keys.Modifiers & (int)Keys.Control) != 0)
                retStr = @"Ctrl+" + retStr;

            if (((int)key & (int)Keys.Modifiers & (int)Keys.Shift) != 0)
                retStr = @"Shift+" + retStr;

            return retStr;
        }

        /// <summary>
        /// Проверка нажатой комбинации Keys на соответствие набору клавиш программы
        /// </summary>
        public static enumFunction CheckKey(ClassFKeys FKeys, Keys PressKey)
        {
            //Открыть справочник компонентов 
            if (FKeys.OpenComp == (int)PressKey) return enumFunction.eFuncOpenComp;
            //Открыть окно с остатками
            if (FKeys.OpenStock == (int)PressKey) return enumFunction.eFuncOpenStock;
            //Открыть окно с товарной аналитикой 
            if (FKeys.OpenLog == (int)PressKey) return enumFunction.eFuncOpenLog;
            //Открыть документ
            if (FKeys.MenuView == (int)PressKey) return enumFunction.eFuncMenuView;
            //Добавить компонент
            if (FKeys.MenuAdd == (int)PressKey) return enumFunction.eFuncMenuAdd;
            //Литерал для поиска 
            if (FKeys.MenuFind == (int)PressKey) return enumFunction.eFuncMenuFind;
            //Выбрать компонент для замены
            if (FKeys.MenuSelect == (int)PressKey) return enumFunction.eFuncMenuSelect;
            //Закрыть окно
            if (FKeys.MenuClose == (int)PressKey) return enumFunction.eFuncMenuClose;
            //Открыть окно Bill-of-Materials
            if (FKeys.OpenBOM == (int)PressKey) return enumFunction.eFuncOpenBOM;
            //Иначе - ничего не нажато
            return enumFunction.eFuncNone;
        }//----------------------

        /// <summary>
        /// Возвращает строковое представление клавиатурного сочетания
        /// </summary>
        public static string GetSymbolByFunction(ClassFKeys FKeys, enumFunction Func)
        {
            // Casting the stored int back to Keys works because the codes are Keys values added to
            // modifier flags, whose bits do not overlap, so the sum equals the bitwise
            // combination.
            switch (Func)
            {
                //Открыть справочник компонентов 
                case enumFunction.eFuncOpenComp: return GetKeySymbols((Keys)FKeys.OpenComp);
                //Открыть окно с остатками
                case enumFunction.eFuncOpenStock: return GetKeySymbols((Keys)FKeys.OpenStock);
                //Открыть окно с товарной аналитикой 
                case enumFunction.eFuncOpenLog: return GetKeySymbols((Keys)FKeys.OpenLog);
                //Просмотреть документ
                case enumFunction.eFuncMenuView: return GetKeySymbols((Keys)FKeys.MenuView);
                //Добавить документ
                case enumFunction.eFuncMenuAdd: return GetKeySymbols((Keys)FKeys.MenuAdd);
                //Найти документ
                case enumFunction.eFuncMenuFind: return GetKeySymbols((Keys)FKeys.MenuFind);
                //Выборать компонент для замены
                case enumFunction.eFuncMenuSelect: return GetKeySymbols((Keys)FKeys.MenuSelect);
                //Закрыть окно
                case enumFunction.eFuncMenuClose: return GetKeySymbols((Keys)FKeys.MenuClose);
                //Открыть окно Bill-of-Materials
                case enumFunction.eFuncOpenBOM: return GetKeySymbols((Keys)FKeys.OpenBOM);
                // eFuncNone, or any function without a case, yields an empty string rather than
                // null.
                default: return "";
            }
        }//------------------

        /// <summary>
        /// Установить новое значение клавиатурного сочетания
        /// </summary>
        /// <param name="NewKey">Код новой комбинации</param>
        public static void SetKey(ClassFKeys FKeys, enumFunction Func, Keys NewKey)
        {
            // Any Keys value is stored as is, including one another function already uses;
            // CheckKey will then report whichever of the two comes first in its order. A function
            // without a case here changes nothing.
            switch (Func)
            {
                case enumFunction.eFuncOpenComp: FKeys.OpenComp = (int)NewKey; break;
                case enumFunction.eFuncOpenStock: FKeys.OpenStock = (int)NewKey; break;
                case enumFunction.eFuncOpenLog: FKeys.OpenLog = (int)NewKey; break;
                case enumFunction.eFuncMenuView: FKeys.MenuView = (int)NewKey; break;
                case enumFunction.eFuncMenuAdd: FKeys.MenuAdd = (int)NewKey; break;
                case enumFunction.eFuncMenuFind: FKeys.MenuFind = (int)NewKey; break;
                case enumFunction.eFuncMenuSelect: FKeys.MenuSelect = (int)NewKey; break;
                case enumFunction.eFuncMenuClose: FKeys.MenuClose = (int)NewKey; break;
                case enumFunction.eFuncOpenBOM: FKeys.OpenBOM = (int)NewKey; break;
            }
        }//------------------

        /// <summary>
        /// Массив наименований клавиатурных функций
        /// </summary>
        public static enumFunction[] eFunctions = new enumFunction[] { enumFunction.eFuncOpenComp,
                                                                      enumFunction.eFuncOpenStock,
                                                                      enumFunction.eFuncOpenLog,
                                                                      enumFunction.eFuncMenuView,
                                                                      enumFunction.eFuncMenuAdd,
                                                                      enumFunction.eFuncMenuFind,
                                                                      enumFunction.eFuncMenuSelect,
                                                                      enumFunction.eFuncMenuClose,
                                                                      enumFunction.eFuncOpenBOM };
    }//Конец класса
}
