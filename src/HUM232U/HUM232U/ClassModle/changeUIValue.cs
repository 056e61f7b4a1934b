/*
 * Delegate signature for a callback given a Label and two integers.
 */
using System.Windows.Forms;

namespace HUM232U.ClassModle
{
    public delegate void changeUIValue(Label lblTxt, int ii, int jj);
}
