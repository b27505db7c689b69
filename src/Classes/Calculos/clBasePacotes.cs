/*
 * Empty class with only a parameterless constructor and no state.
 */
using System.Drawing.Drawing2D;
namespace CALTETEC.Classes.Calculos
{
    class clBasePacotes
    {
        public clBasePacotes()
        {
        }

    }
       
}
