/*
 * Borderless, semi-transparent "Procesando..." form that FirmaDoc shows while it swaps embedded
 * screens.
 */
using System.Windows.Forms;

namespace FirmaDigital.Views.Master
{
    public partial class DialogCarga : Form
    {
        public DialogCarga()
        {
            InitializeComponent();
        }
    }
}
