/*
 * Windows Forms variant of the method descriptor. Its static constructor installs the Windows
 * clipboard worker, and Create shows the creation form modally and passes the form's result
 * through PrepareCreatedMethod before returning it.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace PhotoTestTool2.Methods
{
    public class MethodDescriptorWin : MethodDescriptorBase
    {
        static MethodDescriptorWin()
        {
            clipboardWorker = new ClipboardWorkerWin();
        }

        public MethodDescriptorWin(TemplateExport.TemplateUserImageInfo userImage) : base(userImage) { }

        public override SQMethodBase Create()
        {
            using (var form = new MethodCreationForm(this))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                SQMethodBase result = form.ResultItem;
                PrepareCreatedMethod(ref result);
                return result;
            }
        }
    }
}
