/*
 * Declares enumFunction, a plain int-backed enumeration whose first member, eFuncNone, equals
 * zero.
 */
using System.Windows.Forms;

namespace Comp
{
	public enum enumFunction
	{
		eFuncNone,

		eFuncOpenComp,
		eFuncOpenStock,
		eFuncOpenLog,

		eFuncMenuView,
		eFuncMenuAdd,
		eFuncMenuFind,
		eFuncMenuSelect,
		eFuncMenuClose,

		eFuncOpenBOM
	}
}
