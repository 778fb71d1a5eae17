/*
 * Exposes a file-open dialog to scripts as a named entry in CRunner.htControls. It is built from a
 * designer record and then driven through Property, where the script sets or reads the file name
 * and filter and shows the dialog.
 */
using System.Windows.Forms;

namespace Dbasic.Controls {
    /// <summary>
    /// Script-side wrapper for an open file dialog: file, filter and show, as CSaveDialog.
    /// </summary>
    public class COpenDialog :CControls {
        public COpenDialog(CRunner CRunner):base(CRunner){}
        /// <summary>
        /// The dialog is no control on a form, so the shared properties are never tried; an unknown
        /// property yields nothing.
        /// </summary>
        protected override MethodReturn Property(string name, Place place, bool assign,ref Locals locals) {
            OpenFileDialog odl = (OpenFileDialog)((WrapControl)CRunner.htControls[name]).control;
            place.WordI++;
            string property = CRunner.nextWord(true,ref place).Value;
            if(assign) {
                place.WordI++;
            }
            switch(property) {
                case "file":
                if(assign) {
                    RunReturn rr = CRunner.RunCode(place,true,true,ref locals);
                    place        = rr.place;
                    odl.FileName = rr.vString;
                    return new MethodReturn(place);
                }
                else {
                    return new MethodReturn(place,odl.FileName,0);
                }
                case "filter":
                if(assign) {
                    RunReturn rr = CRunner.RunCode(place,true,true,ref locals);
                    place        = rr.place;
                    odl.Filter   = rr.vString;
                    return new MethodReturn(place);
                }
                else {
                    return new MethodReturn(place,odl.Filter,0);
                }
                case "show":
                DialogResult dr = odl.ShowDialog();
                // The DialogResult is returned as its number: 1 when the user confirms with OK and
                // 2 when they cancel.
                return new MethodReturn(place,((int)dr).ToString(CRunner.cul),0);
            }
            return new MethodReturn(place);
        }
        public override void AddRunTimeEvent(object sender, string name) {}
        public void ShortAdd(string s){
            EnhancedControls.CEnhancedOpenDialog        eod = new EnhancedControls.CEnhancedOpenDialog();
            int x, y;
            string name,value,filter;
            CBuildDesigner.OpenDialogGetProperties(s, out value, out name, out x, out y, out filter);
            eod.name                     = name.ToLower();
            eod.control.Filter           = filter;
            // Only the name and filter of the record are used. The wrapped OpenFileDialog, not the
            // CEnhancedOpenDialog, is what Property later casts back.
            CRunner.htControls.Add(eod.name, new WrapControl(eod.control,this));
        }
    } 
}
