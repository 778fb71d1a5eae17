/*
 * Base for runtime control handlers that hold the shared runner. Callers use Run, which only
 * forwards to the subclass's Property to parse a member access at the given place, and
 * AddRunTimeEvent hooks events for each control type.
 */
using System.Windows.Forms;

namespace Dbasic.Controls
{
    #region CControls
    public abstract class CControls
    {
        //tell the expression ShortReader which type of expression it's going to read.
        protected const bool MATH = false;
        protected const bool STRING = true;
        protected CRunner CRunner;

        protected abstract MethodReturn Property(string name, Place place, bool assign, ref Locals locals);
        public abstract void AddRunTimeEvent(object sender, string eventName);

        public CControls()
        {
        }

        public CControls(CRunner CRunner)
        {
            this.CRunner = CRunner;
        }

        public MethodReturn Run(string name, Place place, bool assign, ref Locals locals)
        {
            return Property(name, place, assign, ref locals);
        }
    }

    
    #endregion
}
