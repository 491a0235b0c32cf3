/*
 * Runs two startup checks in the constructor, then starts a background task that waits three
 * seconds and opens the main window. The first check proves the "db" folder beside the executable
 * is writable. The second compares the PC clock with the stored last-weighing date. Either failure
 * shows a message and calls Application.Current.Shutdown. The task hops back to the UI thread
 * through the dispatcher to create the main window and close the splash.
 */
namespace Cyriren.Windows
{
    using Log;
    using FirstFloor.ModernUI.Windows.Controls;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using DependencyInjection;
    using Dominio.Parametro.Servicos;
    using Helpers;

    public partial class SplashScreenWindow : ModernDialog
    {

        public SplashScreenWindow()
        {
            InitializeComponent();

            // Without the database folder the application is already shutting down, so nothing
            // else runs.
            if (!CheckCanAccessDatabaseFolder())
                return;

            CheckWindowsClock();

            // Sleeping on a pool thread keeps the splash on screen for three seconds without
            // blocking the UI thread that draws it.
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(TimeSpan.FromSeconds(3));

                OpenMainWindow();
            });
        }

        private void OpenMainWindow()
        {
            var application = Application.Current;

            // WPF windows must be created on the dispatcher's thread, so the main window is built
            // inside Invoke. MainWindow is reassigned before Close so the application's
            // main-window role moves to the new window before the splash goes away.
            application.Dispatcher?.Invoke(() =>
            {
                var mainWindow = new MainWindow();
                mainWindow.Show();

                application.MainWindow = mainWindow;

                Close();
            });
        }

        private static bool CheckCanAccessDatabaseFolder()
        {
            // Declared outside the try so the catch can still name the folder in its message.
            var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
            try
            {
                if (fileInfo.Directory == null)
                    throw new Exception("AssemblyFileInfo is NULL");

                var pathDirectoryDatabase = Path.Combine(fileInfo.Directory.FullName, "db");

                if (!Directory.Exists(pathDirectoryDatabase))
                    Directory.CreateDirectory(pathDirectoryDatabase);

                var pathFileTestAccess = Path.Combine(pathDirectoryDatabase, "test-acess.txt");

                if (File.Exists(pathFileTestAccess))
                    File.Delete(pathFileTestAccess);

                // Writing and then deleting a probe file proves the process can create, write and
                // delete files in the folder. Any failure lands in the catch, including creating
                // the folder.
                File.WriteAllText(pathFileTestAccess, DateTime.Now.ToString("G"));

                File.Delete(pathFileTestAccess);
                return true;
            }
            catch (Exception e)
            {
                LogService.Error(e);
                MessageBox.Show($"A aplicação não possui permissão para acessar a pasta '{fileInfo.Directory?.FullName}', por favor, altere as permissões de acesso para prosseguir.", "Sem permissão de acesso", MessageBoxButton.OK, MessageBoxImage.Error);

                Application.Current.Shutdown();
                return false;
            }
        }

        private static void CheckWindowsClock()
        {
            using (var container = AppContainerFactory.New())
            {
                var servicoParametro = container.Resolve<IServicoParametro>();

                // The fallback is DateTime.Now, so a missing key always passes. Example: the last
                // weighing was stored at 12:00, and the clock reads 11:00 on the previous day. Now
                // plus one day is 11:00, which is not later than 12:00, so the app shuts down. At
                // 13:00 on the previous day the check passes.
                var dataUltimaPesagem = servicoParametro.ObterPorChave("data-ultima-pesagem", DateTime.Now);
                
                if (DateTime.Now.AddDays(1) > dataUltimaPesagem)
                    return;
                
                MessageBox.Show("Por favor, verifique a data e hora do computador e inicie o sistema novamente.", "Problema ao validar a data do sistema", MessageBoxButton.OK, MessageBoxImage.Error);
                Application.Current.Shutdown();
            }
        }
    }
}
