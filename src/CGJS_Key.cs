/*
 * Runs a Windows Forms tool that keeps a grid of licenses and server IP addresses, asks a key
 * server over HTTP for license keys, and writes one key file per server. Rows move from editable
 * to locked: once a key file is written or read back, the license and IP cells turn read-only and
 * light blue, and a server change unlocks the IP cell again. The handlers share the grid, the last
 * server reply in url_result, and svr_checked, the licenses whose server change was already
 * accepted. The grid is saved to and loaded from an eight-column CSV, and key files can be read
 * back into rows.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using System.Text;

namespace CGJS_Key_Tool {
  public class CGJS_Key : System.Windows.Forms.Form {
    /// <summary>
    /// {0} carries the license (or "ping") and {1} the operation number: 0 with "ping" probes the
    /// server, 1 requests a key, 2 is sent for a server change, 3 follows a written key file.
    /// </summary>
    private const string url_template = "http://keyserver.example/cgi/ss_01.cgi?str={0}&ope={1}";
    /// <summary>
    /// Set to 1 by the server-change handler only when the ping reply is exactly "###0###";
    /// otherwise 0, and rows are then unlocked without contacting the server.
    /// </summary>
    private int netok;
    private string url_result;
    /// <summary>
    /// Licenses for which operation 2 already succeeded in this session, so the key-file writer
    /// does not send it again. Entries are removed after a key file is written or the row is
    /// deleted, and the whole set is replaced when a CSV is loaded.
    /// </summary>
    private Dictionary<string,int> svr_checked;

    private System.ComponentModel.IContainer components;
    private Label lblCGJS_TOOL;
    private Button btnAdd_Product;
    private Button btnChange_Server;
    private Button btnWrite_Key;
    private Button btnRead;
    private Button btnSave;
    private Button btnDell_Product;
    private Button btnSaveAs;
    private DataGridView grdProduct;
    private TextBox txtCurrentFile;
    private Button btnRead_Key;
    private Label label1;
    private StatusStrip statusBar;
    private ToolStripStatusLabel statusLabel;
    private DataGridViewTextBoxColumn No;
    private DataGridViewTextBoxColumn Product;
    private DataGridViewTextBoxColumn IP_Addr;
    private DataGridViewTextBoxColumn MakeFile;
    private DataGridViewTextBoxColumn Note;
    private DataGridViewTextBoxColumn Key;
    private DataGridViewTextBoxColumn KeyCode;
    private DataGridViewTextBoxColumn Status;
    private Panel panlButtons;

    /// <summary>
    /// Keeps the button panel near the bottom and gives the Note column (index 4) all width left
    /// over after columns 0–2, the row header and a 23-pixel margin. If that would leave Note under
    /// 400 pixels, the form is widened instead. Example with widths 50, 105, 400 and a 41-pixel row
    /// header: newwd = 50+105+400+423+41 = 1019; a 1130-wide form gives 1090 ≥ 1019, so the grid is
    /// 1090 wide and Note gets 1090 − (555+23+41) = 471.
    /// </summary>
    private void SetGridSize() {
      // Reads sizes from the active form, so nothing happens while the window is not active.
      if (System.Windows.Forms.Form.ActiveForm == null) return;
      int  newwd;
      int  height = System.Windows.Forms.Form.ActiveForm.Size.Height;
      int  thiswd = System.Windows.Forms.Form.ActiveForm.Size.Width;

      panlButtons.Location = new System.Drawing.Point(panlButtons.Location.X, height-104);
      newwd = grdProduct.Columns[0].Width + grdProduct.Columns[1].Width
            + grdProduct.Columns[2].Width + (400+3+20) + grdProduct.RowHeadersWidth;
      if ( (thiswd-40) >= newwd ){
        grdProduct.Size = new Size(thiswd-40, (height-110 - grdProduct.Location.Y));
        grdProduct.Columns[4].Width = thiswd-40 
                     -( grdProduct.Columns[0].Width + grdProduct.Columns[1].Width
                      + grdProduct.Columns[2].Width
                      + (3+20) + grdProduct.RowHeadersWidth);
      } else {
        // Growing the form raises SizeChanged, which calls this method again; that second pass
        // takes the first branch because the width now fits.
        System.Windows.Forms.Form.ActiveForm.Size = new System.Drawing.Size(newwd+40, height);
        grdProduct.Size = new Size(newwd, (height-110 - grdProduct.Location.Y));
        grdProduct.Columns[4].Width = newwd
                      - ( grdProduct.Columns[0].Width + grdProduct.Columns[1].Width
                        + grdProduct.Columns[2].Width
                        + (3+20) + grdProduct.RowHeadersWidth);
      }
    }

    /// <summary>
    /// Cycled by character position modulo 10 in Machine_key.
    /// </summary>
    int[] offset_arr = { 24, 18, 20, 19, 22, 21, 23, 18, 24, 21 };
    string startup_path = "";
    string g_fname = "";
    /// <summary>
    /// Indexed by grid column number in the duplicate-value message, so only columns 1 and 2 have
    /// names.
    /// </summary>
    string[] column_names = { "", "ライセンス", "IPアドレス" };

    public CGJS_Key() {
      InitializeComponent();
      var exec = new FileInfo(Assembly.GetExecutingAssembly().Location);
      // Trailing backslash lets file dialogs start in the executable's folder; later replaced by
      // the folder of the last file read or saved.
      startup_path = exec.Directory.FullName + "\\";
      svr_checked = new Dictionary<string,int>();
    }

    /// <summary>
    /// Returns the trimmed cell text, or "" when the cell holds null, so callers can compare
    /// against "" without null checks.
    /// </summary>
    private string get_cell_str(int row, int col)
    {
      string str = (string)grdProduct.Rows[row].Cells[col].Value;
      if (str == null) return "";
      return str.Trim();
    }

    private void btnAdd_Product_Click(object sender, System.EventArgs e) {
      // Only indices 1–7 are used; index 0 is replaced by the formatted row number.
      string[] values = new string[10];
      String tmp;

      statusLabel.Text = "";
      values[7] = values[1] = values[2] = values[3] = values[4] = values[5] = values[6] = "";
      int idx = grdProduct.Rows.Count;
      // Pads and keeps the last three characters, so row 7 becomes "  7"; numbers above 999 keep
      // only their last three digits.
      tmp = String.Format("   {0}",++idx);
      grdProduct.Rows.Add(new Object[] { 
        tmp.Substring(tmp.Length-3), values[1], values[2], values[3], values[4], values[5], 
        values[6], values[7]});
      tmp = String.Format("   {0}",++idx);
      grdProduct.Rows.Add(new Object[] { 
        tmp.Substring(tmp.Length-3), values[1], values[2], values[3], values[4], values[5], 
        values[6], values[7]});
      tmp = String.Format("   {0}",++idx);
      grdProduct.Rows.Add(new Object[] { 
        tmp.Substring(tmp.Length-3), values[1], values[2], values[3], values[4], values[5], 
        values[6], values[7]});
      statusLabel.Text = "3行追加しました。";
      SetGridSize();
    }

    /// <summary>
    /// Adds the row to the delete list, but first asks for confirmation when the row already holds
    /// a key in column 5; the dialog defaults to No, and answering No leaves the row out.
    /// </summary>
    private void DelConfirm(int indx, ref List<int> indices) {
      String tmp, tmp2;

      tmp = (String)grdProduct.Rows[indx].Cells[5].Value;
      if((tmp != null) && (tmp.Trim() != "")){
        tmp2 = get_cell_str(indx, 1);
        if(MessageBox.Show(String.Format("{0}行目のライセンス '{1}' にはキーが割り当てられています。削除しますか？", (indx+1), tmp2),
                "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                        != DialogResult.Yes) return;
      }
      indices.Add(indx);
    }

    private void btnDell_Product_Click(object sender, System.EventArgs e) {
      int i, cnt=0;
      List<int> indices = new List<int>();

      statusLabel.Text = "";
      // With no whole rows selected, falls back to the row of the current cell.
      if (grdProduct.Rows.GetRowCount(DataGridViewElementStates.Selected) <= 0) {
        if(grdProduct.CurrentCell != null) {
          DelConfirm(grdProduct.CurrentCell.RowIndex, ref indices);
        } else {
          MessageBox.Show("削除する行(複数可)を指定してください。", "エラー", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      } else {
        foreach (DataGridViewRow row in grdProduct.SelectedRows) {
          DelConfirm(row.Index, ref indices);
        }
      }
      if (indices.Count == 0) return;

      // Sorted and removed from the highest index down so each removal does not shift the rows
      // still to be removed.
      indices.Sort();
      for(i = indices.Count-1; i >= 0 ; i--) {
        int x = indices[i];
        DataGridViewRow row = grdProduct.Rows[x];
        var prod = (String)row.Cells[1].Value;   
        grdProduct.Rows.Remove(row);
        cnt++;
        // A deleted license no longer needs its recorded server-change approval.
        if ((prod != null) && (prod != "") && svr_checked.ContainsKey(prod)){
          svr_checked.Remove(prod);
        }
      }
      // Renumbers every remaining row so column 0 stays consecutive after deletions.
      for(i = 0; i < grdProduct.Rows.Count;) {
        String tmp = String.Format("   {0}",++i);
        grdProduct.Rows[i-1].Cells[0].Value = tmp.Substring(tmp.Length-3);
      }
      this.Focus();
      statusLabel.Text = String.Format("{0}行削除しました。", cnt);
      SetGridSize();
    }

    /// <summary>
    /// Only rows whose IP cell is read-only, that is rows that already have a key file, can have
    /// their server changed; others show an error and are skipped.
    /// </summary>
    private void ChangeConfirm(int indx, ref List<int> indices) {
      string tmp;

      if(!grdProduct.Rows[indx].Cells[2].ReadOnly) {
        tmp = get_cell_str(indx, 1);
        MessageBox.Show(String.Format("{0}行目のライセンス '{1}' はサーバーに割当られていません。", (indx+1), tmp), "エラー", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }
      indices.Add(indx);
    }

    /// <summary>
    /// Prepares selected locked rows for a new server: pings the server, sends operation 2 for each
    /// license, and on acceptance clears the IP, assignment, key code and status cells and makes
    /// the IP editable. The license cell stays locked and the key in column 5 is kept, so the next
    /// key-file write reuses it.
    /// </summary>
    private async void btnChange_Server_Click(object sender, System.EventArgs e) {
      List<int> indices = new List<int>();
      int r_cnt = 0;
      string url, prod;

      statusLabel.Text = "";
      if (grdProduct.Rows.GetRowCount(DataGridViewElementStates.Selected) <= 0) {
        if(grdProduct.CurrentCell != null){
          ChangeConfirm(grdProduct.CurrentCell.RowIndex, ref indices);
        } else {
          MessageBox.Show("サーバーを変更する行(複数可)を指定してください。", "エラー", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      } else {
        foreach (DataGridViewRow row in grdProduct.SelectedRows) {
          ChangeConfirm(row.Index, ref indices);
        }
      }
      if (indices.Count == 0) return;

      if (!NetworkInterface.GetIsNetworkAvailable()) {
        MessageBox.Show("CGJSライセンス・サーバーとの接続に失敗しました。ネットワークに接続されていません。", "エラー", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      url = String.Format(url_template, "ping", 0);
      // Up to three attempts with a 100 ms pause; a reply starting with "###" ends the loop. A
      // reply shorter than three characters throws inside Substring and is treated like a failed
      // call by the catch.
      for (int i = 0; i < 3; i++) {
        try {
          url_result = "";
          url_result = await WebConn.OpeProdKey(url);
          if((url_result != null) && url_result.Substring(0,3) == "###") break;
        } catch (Exception) {
          url_result = "";
        }
        // Thread.Sleep runs on the UI thread between awaited calls, so the window does not repaint
        // during the pause.
        Thread.Sleep(100);
      }
      netok = ((url_result != "###0###") ? 0 : 1);
      foreach( int indx in indices ){
        if (netok != 0){
          prod = get_cell_str(indx, 1);
          url = String.Format(url_template, prod, 2);
          for (int i = 0; i < 3; i++) {
            try {
              url_result = "";
              url_result = await WebConn.OpeProdKey(url);
              if((url_result != null) && url_result.Substring(0,3) == "###") break;
            } catch (Exception) {
              url_result = "";
            }
            Thread.Sleep(100);
          }
          // Only "###9###" is treated as refusal; any other reply, including an empty one after
          // three failures, still records the license and unlocks the row.
          if (url_result == "###9###") {
            MessageBox.Show(String.Format("{0}行目のライセンス '{1}' は既に2回サーバーを変更しています。", indx+1, prod), "エラー", 
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
            continue;
          }
          // Dictionary.Add throws if the license is already recorded, so a second change for the
          // same license within one session, before a key file is written, stops the handler here.
          svr_checked.Add(prod,1);
        }
        grdProduct.Rows[indx].Cells[2].Value = "";
        grdProduct.Rows[indx].Cells[2].ReadOnly = false;
        grdProduct.Rows[indx].Cells[2].Style.BackColor = System.Drawing.Color.White;
        grdProduct.Rows[indx].Cells[3].Value = "";
        grdProduct.Rows[indx].Cells[6].Value = "";
        grdProduct.Rows[indx].Cells[7].Value = "";
        r_cnt++;
      }
      this.Focus();
      statusLabel.Text = String.Format("{0}個のライセンスのサーバー変更の準備をしました。", r_cnt);
    }

    /// <summary>
    /// Returns 0 for a nine-character string whose only '-' sits at index 4, such as "ABCD-1234";
    /// "ABCD-12-4" fails because LastIndexOf finds index 7. On failure appends a row-numbered
    /// message to mess and returns 1.
    /// </summary>
    private int Check_license(string str, int rw, ref string mess)
    {
      if (str != "") {
        if ((str.Length == 9) && (str.IndexOf('-') == 4) && (str.LastIndexOf('-') == 4)) return(0);
        if (mess == "") mess = String.Format("{0}行目のライセンスのフォーマットが正しくありません。", rw);
        else            mess = mess + "\n" + String.Format("{0}行目のライセンスのフォーマットが正しくありません。", rw);
      } else {
        if (mess == "") mess = String.Format("{0}行目のライセンスが入力されていません。", rw);
        else            mess = mess + String.Format("\n{0}行目のライセンスが入力されていません。", rw);
      }
      return(1);
    }

    private int Check_ip_addr(string str, int rw, ref string mess)
    {
      int dnum = 0;
      int idx = str.IndexOf('.');

      /*******  192.168.0.100   or  3FFE:FFFF:0100:0F1A:CCCC:0000:0000:1111  */
      if (idx > 0) {
        dnum++;
        while((idx = str.IndexOf('.', idx+1)) > 0) dnum++;
        if (dnum == 3) return(0);
      } else {
        idx = -1;
        while((idx = str.IndexOf(':', idx+1)) > 0) dnum++;
        if (dnum >= 5) return(0);
      }
      if (mess == "") mess = String.Format("{0}行目のIPアドレスのフォーマットが正しくありません。", rw);
      else            mess = mess + "\n" + String.Format("{0}行目のIPアドレスのフォーマットが正しくありません。", rw);

      return(1);
    }

    /// <summary>
    /// A row is queued for writing only when both its license and IP pass; both checks run so
    /// messages for every bad row accumulate in mess. need_key counts queued rows whose key cell is
    /// "", which must be fetched from the server.
    /// </summary>
    private void check_writable(int idx, ref string mess, ref List<int> indices, ref int need_key)
    {
      string tmp_prod, tmp_ip;
      tmp_prod = get_cell_str(idx, 1);
      tmp_ip = get_cell_str(idx, 2);
      string key = (string)grdProduct.Rows[idx].Cells[5].Value;
      int rw = idx + 1;

      if ((Check_license(tmp_prod, rw, ref mess) == 0) && (Check_ip_addr(tmp_ip, rw, ref mess) == 0)) {
        indices.Add(idx);
        if(key == "") need_key++;
      }
    }

    private String Machine_key(String str, String licen)
    {
      uint i, tmp, len;
      len = (uint)str.Length;
      byte[] u_key = new byte[len+2];

      uint odd = ((uint)str[(int)len-1] + (uint)str[(int)len-2] + (uint)str[(int)len-3] + (uint)str[(int)len-4] +
                  (uint)str[(int)len-5] + (uint)str[(int)len-6] + (uint)str[(int)len-7]) % 9 + 1;

      for(i = 0; i < len; i++){
        uint idx = (uint)offset_arr[i % 10];
        uint key = str[(int)i];
        // 57 is the code of '9'; only lowercase 'a'–'f' take the second branch, so uppercase hex
        // letters and separators go through the modulo-10 branch.
        if ((key >= '0') && (key <= 57))  tmp = 'a' + idx - ((odd) + key - '0');
        else if ((key >= 'a') && (key <= 'f'))  tmp = 'A' + idx - ((odd) + key - 'a');
        else tmp = '0' + ((idx + odd + key) % 10);
        // Only the low byte is kept, and Encoding.ASCII then turns bytes above 127 into '?'.
        u_key[i] = (byte)(tmp & 0xff);
      }
      u_key[i++] = (byte)('0' + odd);

      odd = (((uint)licen[2] + (uint)licen[6]) % 26);
      u_key[i++] = (byte)('A' + odd);

      return(Encoding.ASCII.GetString(u_key));
    }

    /// <summary>
    /// Validates the chosen rows, pings the server, confirms with the user, asks for a folder, then
    /// for each row gets or revalidates the key, writes CGJS_&lt;ip&gt;.key, reports completion
    /// with operation 3 and locks the row. Per-row server refusals skip that row; a file write
    /// failure stops the whole run.
    /// </summary>
    private async void btnWrite_Key_Click(object sender, System.EventArgs e) {
      int f_cnt = 0;
      string note;
      string mess = "";
      int need_key = 0, web_ok = 0;
      List<int> indices = new List<int>();

      statusLabel.Text = "";
      if (grdProduct.Rows.GetRowCount(DataGridViewElementStates.Selected) <= 0) {
        if(grdProduct.CurrentCell != null){
          check_writable(grdProduct.CurrentCell.RowIndex, ref mess, ref indices, ref need_key);
        } else {
          MessageBox.Show("キーファイルを作成する行(複数可)を指定してください。", "エラー", 
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }
      } else {
        foreach (DataGridViewRow row in grdProduct.SelectedRows) {
          check_writable(row.Index, ref mess, ref indices, ref need_key);
        }
      }
      // Any invalid row cancels the whole operation, even when other rows are valid.
      if(mess != ""){
        MessageBox.Show(mess, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      if (!NetworkInterface.GetIsNetworkAvailable()) {
        MessageBox.Show("ネットワークに接続されていません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      string url = String.Format(url_template, "ping", 0);
      for (int i = 0; i < 3; i++) {
        try {
          url_result = "";
          url_result = await WebConn.OpeProdKey(url);
          if((url_result != null) && url_result.Substring(0,3) == "###") break; 
        } catch (Exception) {
          url_result = "";
        }
        Thread.Sleep(100);
      }
      if(url_result == "###0###") web_ok = 1;

      // Server access is required only when some row still lacks a key; rows with stored keys can
      // be written offline.
      if((need_key > 0) && (web_ok == 0)) {
        MessageBox.Show("CGJSライセンス・サーバーとの接続に失敗して、ライセンスのキーが取得できません。", "エラー", 
                              MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      if(MessageBox.Show("キーファイルを一旦作成すると、ライセンスは最大2回までの引越ししかできなくなります。\n"
                       + "IPアドレスは正しいですか？",
                "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                        == DialogResult.No) return;

      string selDir;
      using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
        dlg.SelectedPath = startup_path;
        dlg.Description = "keyファイルの保存フォルダー";
        dlg.ShowNewFolderButton = true;

        if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
        selDir = dlg.SelectedPath;
      }

      //********  create key file
      string fname, tmp, prod, m_key, l_key;
      foreach( int indx in indices) {
        prod = get_cell_str(indx, 1);
        string ip_addr = get_cell_str(indx, 2);
        tmp = String.Format("CGJS_{0}", ip_addr);
        // Dots and colons become '-', so IPv4 and IPv6 addresses both give valid file names.
        fname = selDir + "\\" + tmp.Replace(".", "-").Replace(":", "-")+".key";
        if((File.Exists(fname)) && (MessageBox.Show("ファイル '" + fname + "' が存在します。上書きしますか？", "操作の確認", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)) {
          continue;
        }

        // tmp keeps the original key cell so the cell is filled afterwards only when it was empty.
        l_key = tmp = (String)grdProduct.Rows[indx].Cells[5].Value;
        if (l_key == "") {
          url = String.Format(url_template, prod, 1);
          for (int i = 0; i < 3; i++) {
            try {
              url_result = "";
              url_result = await WebConn.OpeProdKey(url);
              if((url_result != null) && url_result.Substring(0,3) == "###") break; 
            } catch (Exception) {
              url_result = "";
            }
            Thread.Sleep(100);
          }
          // A "###0###" reply carries the new key after its first seven characters; "###5###" gets
          // its own message for a license that already has a key.
          if(url_result.Substring(0,7) != "###0###") {
            if(url_result.Substring(0,7) == "###5###")
              mess = String.Format("{0}行目のライセンス '{1}' は既にキーが発行されています。\n"
                                    + "保存した設定ファイルやキーファイルを読み込んで、サーバー変更を行ってください。", indx+1, prod);
            else mess = "ライセンスのキー取得に失敗しました。";
            MessageBox.Show(mess, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            continue;
          }
          l_key = url_result.Substring(7);

        } else if((!svr_checked.ContainsKey(prod)) && (web_ok == 1)) {

          url = String.Format(url_template, prod, 2);
          for (int i = 0; i < 3; i++) {
            try {
              url_result = "";
              url_result = await WebConn.OpeProdKey(url);
              if((url_result != null) && url_result.Substring(0,3) == "###") break; 
            } catch (Exception) {
              url_result = "";
            }
            Thread.Sleep(100);
          }
          if(url_result.Substring(0,7) != "###0###") {
            mess = String.Format("{0}行目のライセンス '{1}' は既に2回サーバーを変更しています。", indx+1, prod);
            MessageBox.Show(mess, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            continue;
          }
        }
        m_key = Machine_key(ip_addr, prod);
        note = (String)grdProduct.Rows[indx].Cells[4].Value;

        String str = String.Format("# PRODUCT and KEY for CGJS CGI\n# NOTE:{0}\n# SERVER:{1}\nPRODUCT={2}\nKEY={3}\nMACHINE={4}", 
          note, ip_addr, prod, l_key, m_key);
        try {
          // Overwrites the file; the file was already confirmed for overwriting above if it
          // existed.
          StreamWriter writer = new StreamWriter( fname, false, Encoding.UTF8 );
          writer.WriteLine(str);  //  後から読み込む行
          writer.Close();
          // The recorded approval is used up once its key file exists, so a later write needs a
          // new server check.
          if(svr_checked.ContainsKey(prod)) {
            svr_checked.Remove(prod);
          }
        } catch (Exception ex) {
          MessageBox.Show("ファイル '" + fname + "' の書き込みに失敗しました。" + ex.Message, 
            "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        //*********  set completed
        if(web_ok > 0) {
          url = String.Format(url_template, prod, 3);
          for (int i = 0; i < 3; i++) {
            try {
              url_result = "";
              url_result = await WebConn.OpeProdKey(url);
              if((url_result != null) && url_result.Substring(0,3) == "###") break;
            } catch (Exception) {
              url_result = "";
            }
            Thread.Sleep(100);
          }
        }

        // Marks the row done: stores key and machine key, locks license and IP, and sets status
        // "1" so a saved CSV restores the row as written.
        if((tmp == null) || (tmp == "")) grdProduct.Rows[indx].Cells[5].Value = l_key;
        grdProduct.Rows[indx].Cells[6].Value = m_key;
        grdProduct.Rows[indx].Cells[1].ReadOnly = true;
        grdProduct.Rows[indx].Cells[1].Style.BackColor = System.Drawing.Color.LightBlue;
        grdProduct.Rows[indx].Cells[2].ReadOnly = true;
        grdProduct.Rows[indx].Cells[2].Style.BackColor = System.Drawing.Color.LightBlue;
        grdProduct.Rows[indx].Cells[3].Value = "済";
        grdProduct.Rows[indx].Cells[7].Value = "1";
        f_cnt++;
      }
      if(f_cnt == 0) statusLabel.Text = "キーファイルは作成されませんでした。";
      else           statusLabel.Text = String.Format("フォルダー'{0}'に{1}個のキーファイルを作成しました。", selDir, f_cnt);
      this.Focus();
    }

    /// <summary>
    /// Loads the grid from an eight-field-per-line CSV; all lines are read first, so a line with
    /// the wrong field count aborts before the grid is touched. An empty file leaves the grid
    /// unchanged.
    /// </summary>
    private void btnRead_Click(object sender, System.EventArgs e) {
      statusLabel.Text = "";
      string fname;
      using (OpenFileDialog ofd = new OpenFileDialog()){
        ofd.InitialDirectory = startup_path;
        ofd.Filter = "csv files|*.csv|All files|*.*";
        ofd.FilterIndex = 0 ;
        ofd.RestoreDirectory = true;
        if(ofd.ShowDialog() != DialogResult.OK) return;
        fname = ofd.FileName;
      }

      List<String[]> array = new List<string[]>();

      using(StreamReader input = new System.IO.StreamReader(fname, System.Text.Encoding.UTF8)){
        while( input.Peek() >= 0) {
          string[] tmp = input.ReadLine().Split(',');
          if(tmp.Length != 8) {
            MessageBox.Show("読み込んだCSVファイルのカラム数が違います。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
          array.Add(tmp);
        }
      }
      if (array.Count == 0) return;
      grdProduct.Rows.Clear();
      // Approvals from the previous grid do not carry over to the loaded one.
      svr_checked = new Dictionary<string,int>();

      int rcnt;
      foreach(String[] tmp in array) {
        rcnt = grdProduct.Rows.Count;
        // Restores commas in the note that Save_tool_info replaced with this marker.
        tmp[4] = tmp[4].Replace("/$#|#$/",",");
        grdProduct.Rows.Add(new Object[] { tmp[0], tmp[1], tmp[2], 
                                tmp[3], tmp[4], tmp[5], 
                                tmp[6], tmp[7]});
        // A key locks the license cell, a machine key locks the IP cell; column 3 shows "済" when
        // both exist and status is set, otherwise "可".
        if(tmp[5] != "") {
          grdProduct.Rows[rcnt].Cells[1].ReadOnly = true;
          grdProduct.Rows[rcnt].Cells[1].Style.BackColor = System.Drawing.Color.LightBlue;
        }
        if(tmp[6] != "") {
          grdProduct.Rows[rcnt].Cells[2].ReadOnly = true;
          grdProduct.Rows[rcnt].Cells[2].Style.BackColor = System.Drawing.Color.LightBlue;
        }
        if((tmp[5] != "") && (tmp[6] != "")) grdProduct.Rows[rcnt].Cells[3].Value = ((tmp[7] != "") ? "済" : "可");
      }

      g_fname = fname;
      int indx = fname.LastIndexOf('\\');
      // Keeps everything up to and including the last backslash as the next dialog folder.
      startup_path = fname.Substring(0, indx+1);
      txtCurrentFile.Text = fname;
      statusLabel.Text = String.Format("ファイル {0} を読み込みました。", fname);
      this.Focus();
    }

    /// <summary>
    /// Writes every grid row as eight comma-separated fields in column order, replacing commas in
    /// the note with a marker so the field count stays eight. Returns 0 on success, 1 after showing
    /// the error.
    /// </summary>
    private int Save_tool_info(string fname)
    {
      try {
        using(StreamWriter writer = new StreamWriter(fname)) {
          int rows = grdProduct.Rows.Count;
          for(int indx = 0; indx < rows ; indx++) {
            string prod = get_cell_str(indx, 1);
            string ip_addr  = get_cell_str(indx, 2);
            string str = Convert.ToString(grdProduct.Rows[indx].Cells[4].Value);
            str = str.Replace(",","/$#|#$/");
            string line = String.Format("{0},{1},{2},{3},{4},{5},{6},{7}",grdProduct.Rows[indx].Cells[0].Value, 
                        prod, ip_addr,           grdProduct.Rows[indx].Cells[3].Value, str,  
                        grdProduct.Rows[indx].Cells[5].Value, grdProduct.Rows[indx].Cells[6].Value,
                        grdProduct.Rows[indx].Cells[7].Value);
            writer.WriteLine(line);
          }
          writer.Close();
        }
      } catch (Exception ex) {
        MessageBox.Show("ファイルへの書き込みでエラーがありました。" + ex.Message, "エラー", 
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
        return(1);
      }
      return(0);
    }

    private void btnSave_Click(object sender, System.EventArgs e) {
      statusLabel.Text = "";
      // No file loaded or saved yet, so the save goes through the Save As dialog.
      if (g_fname == "") {
        this.btnSaveAs_Click(sender, e);
        return;
      }
      if (Save_tool_info(g_fname) == 0) statusLabel.Text = String.Format("ファイル {0} に書込みました。", g_fname);
    }

    private void btnSaveAs_Click(object sender, System.EventArgs e) {
      string fname = "";
      statusLabel.Text = "";

      SaveFileDialog sfd = new SaveFileDialog();
      sfd.Title = "設定ファイルを保存する";
      sfd.InitialDirectory = startup_path;
      sfd.Filter = "csv files|*.csv|All files|*.*";
      sfd.FilterIndex = 0;
      sfd.FileName = "cgjs.csv";
      if(sfd.ShowDialog() != DialogResult.OK) return;
      fname = sfd.FileName;
      // The current file name and folder change only after a successful write.
      if(Save_tool_info(fname) == 0) {
        g_fname = fname;
        int indx = fname.LastIndexOf('\\');
        startup_path = fname.Substring(0, indx+1);
        txtCurrentFile.Text = fname;
        statusLabel.Text = String.Format("ファイル {0} に書込みました。", fname);
      }
    }

    /// <summary>
    /// Reads a key file written by btnWrite_Key_Click back into the grid, matching lines by their
    /// prefixes. It needs PRODUCT, KEY and MACHINE values; a row with the same license is
    /// overwritten after confirmation, otherwise a new row is appended.
    /// </summary>
    private void btnRead_Key_Click(object sender, System.EventArgs e) {
      statusLabel.Text = "";
      string fname;

      using (OpenFileDialog ofd = new OpenFileDialog()){
        ofd.InitialDirectory = startup_path;
        ofd.Filter = "key files|*.key|All files|*.*";
        ofd.FilterIndex = 0 ;
        ofd.RestoreDirectory = true;
        if(ofd.ShowDialog() != DialogResult.OK) return;
        fname = ofd.FileName;
      }

      string[] prod_obj = new string[10];
      prod_obj[7] = prod_obj[1] = prod_obj[2] = prod_obj[3] = prod_obj[4] = prod_obj[5] = prod_obj[6] = "";
      using(StreamReader input = new System.IO.StreamReader(fname, System.Text.Encoding.UTF8)){
        while(input.Peek() >= 0){
          string buf = input.ReadLine().Trim();
          if (buf.StartsWith("# SERVER:", StringComparison.Ordinal)) prod_obj[2] = buf.Substring(9);
          else if (buf.StartsWith("# NOTE:", StringComparison.Ordinal)) prod_obj[4] = buf.Substring(7);
          else if (buf.StartsWith("KEY=", StringComparison.Ordinal))    prod_obj[5] = buf.Substring(4);
          else if (buf.StartsWith("MACHINE=", StringComparison.Ordinal))    prod_obj[6] = buf.Substring(8);
          else if (buf.StartsWith("PRODUCT=", StringComparison.Ordinal)) prod_obj[1] = buf.Substring(8);
        }
      }
      if ((prod_obj[1] == "") || (prod_obj[5] == "") || (prod_obj[6] == "")) {
        MessageBox.Show("読込だファイルはキーファイルではありません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      int rows = grdProduct.Rows.Count,indx;
      string tmp;
      // Stops at the first row with the same license; declining the overwrite abandons the whole
      // import. If no row matches, indx ends equal to rows and selects the append branch.
      for(indx = 0; indx < rows ; indx++) {
        string prod = get_cell_str(indx, 1);
        if(prod == prod_obj[1]) {
          if(MessageBox.Show(String.Format("ライセンス {0} は{1}行目に存在します。上書きしますか？", prod, indx+1), 
                  "操作の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.Yes) break;
          return;
        }
      }

      tmp = String.Format("   {0}",indx+1);
      prod_obj[0] = tmp.Substring(tmp.Length-3);
      if (indx == rows) {
        grdProduct.Rows.Add(new Object[] { 
                prod_obj[0], prod_obj[1], prod_obj[2], prod_obj[3], prod_obj[4], 
                prod_obj[5],prod_obj[6], prod_obj[7]});
      } else {
        // Overwriting keeps the existing note and does not replace it with the file's NOTE line.
        grdProduct.Rows[indx].Cells[0].Value = prod_obj[0];
        grdProduct.Rows[indx].Cells[1].Value = prod_obj[1];
        grdProduct.Rows[indx].Cells[1].Value = prod_obj[1];
        grdProduct.Rows[indx].Cells[2].Value = prod_obj[2];
        grdProduct.Rows[indx].Cells[5].Value = prod_obj[5];
        grdProduct.Rows[indx].Cells[6].Value = prod_obj[6];
      }
      // Marked as written and locked exactly like a row after key-file creation.
      grdProduct.Rows[indx].Cells[3].Value = "済";
      grdProduct.Rows[indx].Cells[7].Value = "1";
      grdProduct.Rows[indx].Cells[1].ReadOnly = true;
      grdProduct.Rows[indx].Cells[2].ReadOnly = true;
      grdProduct.Rows[indx].Cells[3].ReadOnly = true;
      grdProduct.Rows[indx].Cells[1].Style.BackColor = System.Drawing.Color.LightBlue;
      grdProduct.Rows[indx].Cells[2].Style.BackColor = System.Drawing.Color.LightBlue;
      statusLabel.Text = String.Format("キーファイル {0} を読込みました。", fname);
    }

    private void grdProduct_CellClick(object sender, DataGridViewCellEventArgs e) {
      // Enters edit mode on a single click instead of the grid's default.
      if(grdProduct.CurrentCell != null) grdProduct.BeginEdit(false);
    }

    /// <summary>
    /// Validates edits to the license (column 1) and IP (column 2) columns only: trims the value,
    /// checks its format, then rejects a value already used in another row. A bad cell stays pink
    /// and shows a message; a good one turns white. Empty values are not checked.
    /// </summary>
    private void grdProduct_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
      string mess = "";
      int row = e.RowIndex;
      if(row < 0) return;
      int col = e.ColumnIndex;
      int rows = grdProduct.Rows.Count;
      string str = get_cell_str(row, col);
      if((str == "") || (col <= 0) || (col >= 3)) return;
      // Writing back the trimmed text raises this event again; the second pass sees an unchanged
      // value and finishes the checks.
      if(str != (string)grdProduct.Rows[row].Cells[col].Value) grdProduct.Rows[row].Cells[col].Value = str;

      grdProduct.Rows[row].Cells[col].Style.BackColor = System.Drawing.Color.LightPink;
      if(col == 1) Check_license(str, row+1, ref mess); 
      else Check_ip_addr(str, row+1, ref mess); 

      // The duplicate check runs only after the format check passes, so one message covers one
      // problem.
      if (mess == "") {
        for(int x = 0; x < rows; x++) {
          if(x != row) {
            if(get_cell_str(x, col) == str) {
              mess = String.Format("{0}行目の{1}は{2}行目{3}と同じです。", row+1, column_names[col], x+1, column_names[col]);
              break;
            }
          }
        }
      }
      if(mess != "") {
        grdProduct.Rows[row].Cells[col].Style.BackColor = System.Drawing.Color.LightPink;
        MessageBox.Show(mess, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
      } else grdProduct.Rows[row].Cells[col].Style.BackColor = System.Drawing.Color.White;
    }

    private void CGJS_Key_SizeChanged(object sender, EventArgs e) {
       SetGridSize();
    }

    /// <summary>
    /// Starts the grid with three empty numbered rows, matching what the add-row button inserts.
    /// </summary>
    private void CGJS_Key_Shown(object sender, EventArgs e) {
      string[] values = new string[10];
      String tmp;

      int idx = grdProduct.Rows.Count;
      values[7] = values[1] = values[2] = values[3] = values[4] = values[5] = values[6] = "";
      tmp = String.Format("   {0}",++idx);
      grdProduct.Rows.Add(new Object[] { 
        tmp.Substring(tmp.Length-3), values[1], values[2], values[3], values[4], values[5], 
        values[6], values[7]});
      tmp = String.Format("   {0}",++idx);
      grdProduct.Rows.Add(new Object[] { 
        tmp.Substring(tmp.Length-3), values[1], values[2], values[3], values[4], values[5], 
        values[6], values[7]});
      tmp = String.Format("   {0}",++idx);
      grdProduct.Rows.Add(new Object[] { 
        tmp.Substring(tmp.Length-3), values[1], values[2], values[3], values[4], values[5], 
        values[6], values[7]});
      SetGridSize();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Columns are added in the order No, Product, IP_Addr, MakeFile, Note, Key, KeyCode, Status;
    /// all handlers address cells by these indices 0–7, so reordering columns changes which data
    /// each index reaches.
    /// </summary>
    private void InitializeComponent() {
      this.lblCGJS_TOOL = new Label();
      this.btnAdd_Product = new Button();
      this.btnChange_Server = new Button();
      this.btnWrite_Key = new Button();
      this.btnRead = new Button();
      this.btnSave = new Button();
      this.btnDell_Product = new Button();
      this.btnSaveAs = new Button();
      this.grdProduct = new DataGridView();
      this.No = new DataGridViewTextBoxColumn();
      this.Product = new DataGridViewTextBoxColumn();
      this.IP_Addr = new DataGridViewTextBoxColumn();
      this.MakeFile = new DataGridViewTextBoxColumn();
      this.Note = new DataGridViewTextBoxColumn();
      this.Key = new DataGridViewTextBoxColumn();
      this.KeyCode = new DataGridViewTextBoxColumn();
      this.Status = new DataGridViewTextBoxColumn();
      this.txtCurrentFile = new TextBox();
      this.btnRead_Key = new Button();
      this.label1 = new Label();
      this.statusBar = new StatusStrip();
      this.statusLabel = new ToolStripStatusLabel();
      this.panlButtons = new Panel();
      ((System.ComponentModel.ISupportInitialize)(this.grdProduct)).BeginInit();
      this.statusBar.SuspendLayout();
      this.panlButtons.SuspendLayout();
      this.SuspendLayout();
      //
      // lblCGJS_TOOL
      //
      this.lblCGJS_TOOL.AutoSize = true;
      this.lblCGJS_TOOL.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
      this.lblCGJS_TOOL.Location = new Point(7, 9);
      this.lblCGJS_TOOL.Margin = new Padding(4, 0, 4, 0);
      this.lblCGJS_TOOL.Name = "lblCGJS_TOOL";
      this.lblCGJS_TOOL.Size = new Size(208, 21);
      this.lblCGJS_TOOL.TabIndex = 6;
      this.lblCGJS_TOOL.Text = "CGJS  ライセンス管理";
      //
      // btnAdd_Product
      //
      this.btnAdd_Product.Location = new Point(3, 2);
      this.btnAdd_Product.Name = "btnAdd_Product";
      this.btnAdd_Product.Size = new Size(100, 35);
      this.btnAdd_Product.TabIndex = 7;
      this.btnAdd_Product.Text = "行追加";
      this.btnAdd_Product.UseVisualStyleBackColor = true;
      this.btnAdd_Product.Click += new System.EventHandler(this.btnAdd_Product_Click);
      //
      // btnChange_Server
      //
      this.btnChange_Server.Location = new Point(361, 2);
      this.btnChange_Server.Name = "btnChange_Server";
      this.btnChange_Server.Size = new Size(100, 35);
      this.btnChange_Server.TabIndex = 9;
      this.btnChange_Server.Text = "サーバー変更";
      this.btnChange_Server.UseVisualStyleBackColor = true;
      this.btnChange_Server.Click += new System.EventHandler(this.btnChange_Server_Click);
      //
      // btnWrite_Key
      //
      this.btnWrite_Key.Location = new Point(244, 2);
      this.btnWrite_Key.Name = "btnWrite_Key";
      this.btnWrite_Key.Size = new Size(111, 35);
      this.btnWrite_Key.TabIndex = 10;
      this.btnWrite_Key.Text = "キーファイル作成";
      this.btnWrite_Key.UseVisualStyleBackColor = true;
      this.btnWrite_Key.Click += new System.EventHandler(this.btnWrite_Key_Click);
      //
      // btnRead
      //
      this.btnRead.Location = new Point(613, 2);
      this.btnRead.Name = "btnRead";
      this.btnRead.Size = new Size(120, 35);
      this.btnRead.TabIndex = 11;
      this.btnRead.Text = "設定ファイル読込";
      this.btnRead.UseVisualStyleBackColor = true;
      this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
      //
      // btnSave
      //
      this.btnSave.Location = new Point(739, 2);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new Size(120, 35);
      this.btnSave.TabIndex = 12;
      this.btnSave.Text = "設定ファイル保存";
      this.btnSave.UseVisualStyleBackColor = true;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      //
      // btnDell_Product
      //
      this.btnDell_Product.Location = new Point(109, 2);
      this.btnDell_Product.Name = "btnDell_Product";
      this.btnDell_Product.Size = new Size(100, 35);
      this.btnDell_Product.TabIndex = 13;
      this.btnDell_Product.Text = "行削除";
      this.btnDell_Product.UseVisualStyleBackColor = true;
      this.btnDell_Product.Click += new System.EventHandler(this.btnDell_Product_Click);
      //
      // btnSaveAs
      //
      this.btnSaveAs.Location = new Point(865, 2);
      this.btnSaveAs.Name = "btnSaveAs";
      this.btnSaveAs.Size = new Size(130, 35);
      this.btnSaveAs.TabIndex = 14;
      this.btnSaveAs.Text = "名前を付けて保存";
      this.btnSaveAs.UseVisualStyleBackColor = true;
      this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
      //
      // grdProduct
      //
      this.grdProduct.AllowUserToAddRows = false;
      this.grdProduct.AllowUserToDeleteRows = false;
      this.grdProduct.ColumnHeadersHeight = 30;
      this.grdProduct.Columns.AddRange(new DataGridViewColumn[] {
        this.No, this.Product, this.IP_Addr, this.MakeFile, this.Note, this.Key, this.KeyCode, this.Status});
      this.grdProduct.Location = new Point(11, 39);
      this.grdProduct.Name = "grdProduct";
      this.grdProduct.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToFirstHeader;
      this.grdProduct.RowTemplate.Height = 25;
      this.grdProduct.Size = new Size(1091, 369);
      this.grdProduct.TabIndex = 16;
      this.grdProduct.CellClick += new DataGridViewCellEventHandler(this.grdProduct_CellClick);
      this.grdProduct.CellValueChanged += new DataGridViewCellEventHandler(this.grdProduct_CellValueChanged);
      //
      // No
      //
      this.No.HeaderText = "No.";
      this.No.Name = "No";
      this.No.ReadOnly = true;
      this.No.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.No.Width = 50;
      //
      // Product
      //
      this.Product.HeaderText = "ライセンス";
      this.Product.Name = "Product";
      this.Product.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Product.Width = 105;
      //
      // IP_Addr
      //
      this.IP_Addr.HeaderText = "IPアドレス";
      this.IP_Addr.Name = "IP_Addr";
      this.IP_Addr.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.IP_Addr.Width = 400;
      //
      // MakeFile
      //
      this.MakeFile.HeaderText = "割当";
      this.MakeFile.MinimumWidth = 50;
      this.MakeFile.Name = "MakeFile";
      this.MakeFile.ReadOnly = true;
      this.MakeFile.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.MakeFile.Visible = false;
      this.MakeFile.Width = 70;
      //
      // Note
      //
      this.Note.HeaderText = "備考";
      this.Note.Name = "Note";
      this.Note.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Note.Width = 500;
      //
      // Key
      //
      this.Key.HeaderText = "キー";
      this.Key.Name = "Key";
      this.Key.ReadOnly = true;
      this.Key.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Key.Visible = false;
      //
      // KeyCode
      //
      this.KeyCode.HeaderText = "キーコード";
      this.KeyCode.Name = "KeyCode";
      this.KeyCode.ReadOnly = true;
      this.KeyCode.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.KeyCode.Visible = false;
      //
      // Status
      //
      this.Status.HeaderText = "ステータス";
      this.Status.Name = "Status";
      this.Status.ReadOnly = true;
      this.Status.SortMode = DataGridViewColumnSortMode.NotSortable;
      this.Status.Visible = false;
      //
      // txtCurrentFile
      //
      this.txtCurrentFile.Location = new Point(353, 11);
      this.txtCurrentFile.Name = "txtCurrentFile";
      this.txtCurrentFile.Size = new Size(441, 22);
      this.txtCurrentFile.TabIndex = 17;
      //
      // btnRead_Key
      //
      this.btnRead_Key.Location = new Point(496, 2);
      this.btnRead_Key.Name = "btnRead_Key";
      this.btnRead_Key.Size = new Size(111, 35);
      this.btnRead_Key.TabIndex = 18;
      this.btnRead_Key.Text = "キーファイル入力";
      this.btnRead_Key.UseVisualStyleBackColor = true;
      this.btnRead_Key.Click += new System.EventHandler(this.btnRead_Key_Click);
      //
      // label1
      //
      this.label1.AutoSize = true;
      this.label1.Location = new Point(268, 13);
      this.label1.Name = "label1";
      this.label1.Size = new Size(79, 15);
      this.label1.TabIndex = 19;
      this.label1.Text = "設定ファイル";
      //
      // statusBar
      //
      this.statusBar.Items.AddRange(new ToolStripItem[] { this.statusLabel });
      this.statusBar.Location = new Point(0, 457);
      this.statusBar.Name = "statusBar";
      this.statusBar.Size = new Size(1114, 22);
      this.statusBar.TabIndex = 20;
      this.statusBar.Text = "statusStrip1";
      //
      // statusLabel
      //
      this.statusLabel.Name = "statusLabel";
      this.statusLabel.Size = new Size(104, 17);
      this.statusLabel.Text = "CGJS ライセンス管理";
      //
      // panlButtons
      //
      this.panlButtons.Controls.Add(this.btnAdd_Product);
      this.panlButtons.Controls.Add(this.btnDell_Product);
      this.panlButtons.Controls.Add(this.btnWrite_Key);
      this.panlButtons.Controls.Add(this.btnRead_Key);
      this.panlButtons.Controls.Add(this.btnChange_Server);
      this.panlButtons.Controls.Add(this.btnSaveAs);
      this.panlButtons.Controls.Add(this.btnRead);
      this.panlButtons.Controls.Add(this.btnSave);
      this.panlButtons.Location = new Point(12, 414);
      this.panlButtons.Name = "panlButtons";
      this.panlButtons.Size = new Size(1006, 40);
      this.panlButtons.TabIndex = 21;
      //
      // CGJS_Key
      //
      this.AutoScaleDimensions = new SizeF(8F, 15F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1114, 479);
      this.Controls.Add(this.panlButtons);
      this.Controls.Add(this.statusBar);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.txtCurrentFile);
      this.Controls.Add(this.grdProduct);
      this.Controls.Add(this.lblCGJS_TOOL);
      this.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
      this.Margin = new Padding(4);
      this.Name = "CGJS_Key";
      this.Text = "CGJS キー・サーバー設定";
      this.Shown += new System.EventHandler(this.CGJS_Key_Shown);
      this.SizeChanged += new System.EventHandler(this.CGJS_Key_SizeChanged);
      ((System.ComponentModel.ISupportInitialize)(this.grdProduct)).EndInit();
      this.statusBar.ResumeLayout(false);
      this.statusBar.PerformLayout();
      this.panlButtons.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
