/*
 * Runs the update once the window loads: items are updated in order, one listed program may then
 * start, and the window closes.
 */
using System;
using System.Diagnostics;
using System.Windows;

namespace WdUpdate
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private async void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var lists = Common.GetUpdataJson();
                foreach (var item in lists)
                {
                    status.Text = "正在更新 " + item.WenJianMin;
                    await Common.UpdateFile(item);
                }
                // Only the first entry with a non-empty YunXing is started; the prompt appears
                // only when PromptRunAfterUpdate is set.
                var run = lists.Find(x => !string.IsNullOrEmpty(x.YunXing));
                if (run != null && (!Common.config.PromptRunAfterUpdate || MessageBox.Show("是否启动" + run.YunXing + "？", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes))
                {
                    Process.Start(AppContext.BaseDirectory + run.YunXing);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Reached after success or after an error message, which skips any remaining items.
            Close();
        }
    }
}
