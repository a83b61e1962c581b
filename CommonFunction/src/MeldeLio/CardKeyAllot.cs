using System.Windows.Forms;
using MeldeLio;
using CommonFunction;

namespace MeldeLio 
{
}
