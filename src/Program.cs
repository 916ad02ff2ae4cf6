/*
 * Runs the CGJS_Key form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace CGJS_Key_Tool {
  static class Program {
    [STAThread]
    static void Main() {
      Application.Run(new CGJS_Key());
    }
  }
}
