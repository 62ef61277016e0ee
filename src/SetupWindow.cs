/*
 * Lets the user pick an install folder, then runs Program.Install on a worker thread and shows its
 * percentage in the progress bar and status label. While the busy flag is set, Cancel and closing
 * the window signal the shared cancellation source instead of closing. A finished install launches
 * the app and closes the window; a cancel or an error leaves the window open with a message.
 */
using System; using System.IO; using System.Threading; using System.Threading.Tasks; using System.Windows.Forms;
internal sealed class SetupWindow:Form {
 readonly TextBox destination=new TextBox();readonly Label status=new Label();readonly ProgressBar progress=new ProgressBar();readonly Button install=new Button(),cancel=new Button();readonly CancellationTokenSource stopping=new CancellationTokenSource();bool busy;
 public SetupWindow(){Text="Mutare · Installer ringan";Font=new System.Drawing.Font("Segoe UI",10);ClientSize=new System.Drawing.Size(570,340);StartPosition=FormStartPosition.CenterScreen;FormBorderStyle=FormBorderStyle.FixedDialog;MaximizeBox=false;BackColor=System.Drawing.Color.White;
  Controls.Add(new Label{Text="Pasang Mutare",Font=new System.Drawing.Font("Segoe UI",20,System.Drawing.FontStyle.Bold),Left=24,Top=20,Width=500,Height=45});
  Controls.Add(new Label{Text="Mesin PDF/OCR dan Office diunduh saat pertama diperlukan.",Left=25,Top=77,Width=520,Height=40});
  destination.SetBounds(26,130,445,30);destination.Text=Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),"Programs","Mutare");Controls.Add(destination);
  var browse=new Button{Text="Pilih…",Left=480,Top=128,Width=65,Height=32};browse.Click+=delegate{using(var dialog=new FolderBrowserDialog()){if(dialog.ShowDialog()==DialogResult.OK)destination.Text=dialog.SelectedPath;}};Controls.Add(browse);
  progress.SetBounds(26,184,518,9);Controls.Add(progress);status.SetBounds(26,206,518,58);status.Text="Aplikasi dipasang di perangkatmu. Dokumen tidak diunggah.";Controls.Add(status);
  install.SetBounds(380,278,165,38);install.Text="Pasang Mutare";install.BackColor=System.Drawing.Color.SeaGreen;install.ForeColor=System.Drawing.Color.White;install.FlatStyle=FlatStyle.Flat;Controls.Add(install);cancel.SetBounds(254,278,115,38);cancel.Text="Batal";Controls.Add(cancel);
  // While busy, closing is refused and turned into a cancel request. The resulting
  // OperationCanceledException clears busy, so the next close goes through. The folder is read
  // here, on the UI thread, before the work moves off it.
  cancel.Click+=delegate{if(busy){stopping.Cancel();}else Close();};FormClosing+=(sender,e)=>{if(busy){stopping.Cancel();e.Cancel=true;}};install.Click+=async delegate{var folder=destination.Text;
   // Progress<int> is created on the UI thread, so each Report call from the worker runs this
   // callback back on that thread, where controls may be updated.
   busy=true;install.Enabled=destination.Enabled=browse.Enabled=false;try{var reporter=new Progress<int>(value=>{progress.Value=value;status.Text="Memasang aplikasi · "+value+"%";});
   // busy is cleared before Close, or FormClosing would refuse the close. After a cancel the
   // install controls stay disabled and Cancel becomes the way to close.
   await Task.Run(()=>Program.Install(folder,false,((IProgress<int>)reporter).Report,stopping.Token));status.Text="Mutare siap. Mesin yang dibutuhkan diambil pada pemakaian pertama.";busy=false;Program.Launch(folder);Close();}catch(OperationCanceledException){busy=false;status.Text="Pemasangan dibatalkan. Jalankan kembali untuk melanjutkan.";cancel.Text="Tutup";}catch(Exception ex){busy=false;status.Text=ex.Message;install.Enabled=destination.Enabled=browse.Enabled=true;}};
 }
}
