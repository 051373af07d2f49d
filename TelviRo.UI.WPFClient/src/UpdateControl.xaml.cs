using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using ValtaTro.Blocks.Updater;
using ValtaTro.Utilities.Extensions;
using TelviRo.Business.Components.Exceptions;
using TelviRo.Business.Entities.Updates;
using TelviRo.Data.Properties;

namespace TelviRo.UI.WPFClient
{
    /// <summary>
    /// Логика взаимодействия для UpdateControl.xaml
    /// </summary>
    public partial class UpdateControl
    {
        private AppTextExceptionFormatter exceptionFormatter;

        /// <summary>
        /// The panel moves through one state at a time: connecting, up to date or update available,
        /// downloading, download completed, or a message with OK. Each Add method clears LayoutRoot
        /// first, so only the current state's controls fill the two grid rows.
        /// </summary>
        private ApplicationUpdaterBlock updater;

        /// <summary>
        /// Both progress text blocks stay null until AddDownloadingControls runs. The download
        /// progress handler writes to them, so it must not be subscribed before then.
        /// </summary>
        private TextBlock downloadingTextBlockBytes;

        private TextBlock downloadingTextBlockPercentage;

        private Storyboard showControlStoryboard;

        private Storyboard hideControlStoryboard;

        /// <summary>
        /// Иницилизирует экземпляр класса <see cref="UpdateControl" />.
        /// </summary>
        public UpdateControl()
        {
            InitializeComponent();
            exceptionFormatter = new AppTextExceptionFormatter();
            // Starts fully transparent. ShowControl animates opacity to 1 and HideControl back to
            // 0.
            BorderRoot.Opacity = 0;

            // FindResource throws if the key is missing, so these keys must stay in sync with
            // UpdateControl.xaml.
            showControlStoryboard = (Storyboard) FindResource("ShowControl");
            hideControlStoryboard = (Storyboard) FindResource("HideControl");

            updater = new ApplicationUpdaterBlock(
                new SHA256Managed(),
                new TelviRoUpdatesDownloader(),
                new TelviRoUpdatesInfoProvider());
        }

        #region Public configurate properties

        /// <summary>
        /// Получает или задает значение, показывает ли контрол сообщение 
        /// о том, что происходит соединение с сервером при первоначальном обращении.
        /// </summary>
        /// <value>
        /// <c>true</c> если показывает; иначе <c>false</c>.
        /// </value>
        public bool ShowConnectingMessage { get; set; }

        /// <summary>
        /// Получает или задает значение, проверять ли обновления 
        /// при первоначальной загрузке контрола.
        /// </summary>
        /// <value>
        ///   <c>true</c> если проверяет; иначе <c>false</c>.
        /// </value>
        public bool CheckUpdatesAtLoaded { get; set; }

        /// <summary>
        /// Получает или задает значение, показывает ли контрол тень.
        /// </summary>
        /// <value>
        ///   <c>true</c> если показывает; иначе <c>false</c>.
        /// </value>
        public bool ShowDropShadow { get; set; }

        #endregion

        #region Public read only properties

        /// <summary>
        /// Возращает значение, занят ли контрол.
        /// </summary>
        /// <value>
        ///   <c>true</c> если занят; иначе <c>false</c>.
        /// </value>
        public bool IsBusy
        {
            // Reflects the updater's own state. The control keeps no busy flag of its own.
            get { return updater.IsBusy; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Асинхронно проверяет обновления.
        /// </summary>
        public void CheckUpdate()
        {
            // Handlers are added on every call and removed again in updater_CheckUpdatesCompleted.
            // That pairing keeps a repeated check from attaching them twice, which would run the
            // completion logic twice.
            updater.CheckUpdatesCompleted += updater_CheckUpdatesCompleted;
            updater.CheckUpdatesProgressChanged += updater_CheckUpdatesProgressChanged;

            if (ShowConnectingMessage)
            {
                // When ShowConnectingMessage is false, nothing fades in here. The panel then
                // becomes visible only if updates are found, and the up to date, error and
                // cancelled outcomes stay at opacity 0.
                showControlStoryboard.Begin();
                this.InvokeIfNeeded(AddCheckingUpdatesControls);
            }

            // The running assembly's version is what the updater compares against the latest one.
            updater.CheckUpdatesAsync(Assembly.GetExecutingAssembly().GetName().Version, "TelviRo");
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Handles the Loaded event of the UserControl control. Правила проверки.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Аргумент события.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (ShowDropShadow)
            {
                BorderRoot.Effect = new DropShadowEffect();
            }

            // Both must hold: the control is configured to check on load, and the user setting
            // allows checking at startup.
            if (CheckUpdatesAtLoaded && UpdateSettings.Default.CheckAtStartup)
            {
                CheckUpdate();
            }
        }

        /// <summary>
        /// Handles the CheckUpdateProgressChanged event of the TelviRoUpdater control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
        private void updater_CheckUpdatesProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the CheckUpdateCompleted event of the TelviRoUpdater control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="CheckUpdatesCompletedEventArgs" /> instance containing the event data.</param>
        private void updater_CheckUpdatesCompleted(object sender, CheckUpdatesCompletedEventArgs e)
        {
            // Unsubscribe first so the next CheckUpdate call can resubscribe without duplicates.
            updater.CheckUpdatesCompleted -= updater_CheckUpdatesCompleted;
            updater.CheckUpdatesProgressChanged -= updater_CheckUpdatesProgressChanged;

            this.ClearLayoutRoot();

            if (e.Cancelled)
            {
                this.AddMessageControls("Checking updates has been cancelled.");
            }
            else if (e.Error != null)
            {
                this.ShowError(e.Error, "Error occured while checking updates:");
            }
            else
            {
                if (e.UpdatesAvailable)
                {
                    // With the connecting message the panel is already visible, so it is faded in
                    // here only in the other case.
                    if (!ShowConnectingMessage)
                    {
                        showControlStoryboard.Begin();
                    }

                    this.AddUpdatesAvailableControls(e.LatestVersion);
                }
                else
                {
                    this.AddUpdatesNotAvailableControls();
                }
            }
        }

        /// <summary>
        /// Handles the DownloadUpdatesProgressChanged event of the TelviRoUpdater control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DownloadUpdatesProgressChangedEventArgs" /> instance containing the event data.</param>
        private void updater_DownloadUpdatesProgressChanged(object sender, DownloadUpdatesProgressChangedEventArgs e)
        {
            // Float division gives fractional megabytes. For example, 5242880 bytes / 1048576 =
            // 5.00 MB.
            float megaBytes = e.BytesReaded/(1024f*1024f);
            // PadLeft(10) on an empty string yields ten spaces, used as a visual gap between the
            // percentage and the rate.
            this.downloadingTextBlockPercentage.Text = string.Format("Completed: {0}% {1} Transfer rate: {2} kb/s", 
                e.ProgressPercentage, "".PadLeft(10), e.TransferRate);
            // The f2 format gives two decimals, for example "5.00 MB (5242880 bytes) of 12.50 MB
            // (13107200 bytes)".
            this.downloadingTextBlockBytes.Text = string.Format("{0:f2} MB ({1} bytes) of {2:f2} MB ({3} bytes)", 
                megaBytes, e.BytesReaded, e.TotalMegaBytes, e.TotalBytes);
        }

        /// <summary>
        /// Handles the DownloadUpdatesCompleted event of the TelviRoUpdater control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DownloadUpdatesCompletedEventArgs" /> instance containing the event data.</param>
        private void updater_DownloadUpdatesCompleted(object sender, DownloadUpdatesCompletedEventArgs e)
        {
            // Same pairing as for checking: the handlers are added in the Yes click handler and
            // removed here, so a later download attaches them only once.
            updater.DownloadUpdatesCompleted -= updater_DownloadUpdatesCompleted;
            updater.DownloadUpdatesProgressChanged -= updater_DownloadUpdatesProgressChanged;

            ClearLayoutRoot();

            if (e.Cancelled)
            {
                AddMessageControls("Downloading updates has been cancelled.");
            }
            else if (e.Error != null)
            {
                ShowError(e.Error, "Error occured while downloading updates:");
            }
            else
            {
                // The flag only changes the message text. Both cases offer Update now and Update
                // later.
                AddDownloadCompletedControls(e.IsUpdaterAlreadyDownloaded);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Отображает ошибку пользователю.
        /// </summary>
        /// <param name="exception">Ошибка.</param>
        /// <param name="message">Сообщение о ошибке.</param>
        private void ShowError(Exception exception, string message)
        {
            Exception formattedException;
            // The exception returned through the out parameter, not the original one, is what gets
            // formatted for display.
            HandleExceptions.UpdatePolicy(exception, out formattedException);
            this.AddMessageControls(
                string.Format("{0}\n{1}", message, exceptionFormatter.Format(formattedException)));
        }

        /// <summary>
        /// Очищает дочерние элементы LayoutRoot.
        /// </summary>
        private void ClearLayoutRoot()
        {
            this.LayoutRoot.Children.Clear();
        }

        /// <summary>
        /// Добавляет контролы для соединения с сервером.
        /// </summary>
        private void AddCheckingUpdatesControls()
        {
            this.ClearLayoutRoot();
            this.LayoutRoot.Children.Add(this.GetTextBlock("Connecting to server...", 0));

            var cancel = this.GetButton("Cancel", 1);
            cancel.HorizontalAlignment = HorizontalAlignment.Center;
            cancel.VerticalAlignment = VerticalAlignment.Center;
            cancel.Click += (sender, e) => updater.CancelAsync();

            this.LayoutRoot.Children.Add(cancel);
        }

        /// <summary>
        /// Добавляет контролы о том, что обновления отсутствуют.
        /// </summary>
        private void AddUpdatesNotAvailableControls()
        {
            this.ClearLayoutRoot();

            var updatesNotAvailableTextBlock = this.GetTextBlock("TelviRo is up to date.", 0);

            this.LayoutRoot.Children.Add(updatesNotAvailableTextBlock);
        }

        /// <summary>
        /// Добавляет контролы о доступности новой версии.
        /// </summary>
        /// <param name="latestVersion">Последняя версия.</param>
        private void AddUpdatesAvailableControls(Version latestVersion)
        {
            this.ClearLayoutRoot();
            var updatesAvailableTextBlock = this.GetTextBlock(
                string.Format("New TelviRo version: {0} is available. Download now?", latestVersion.ToString()), 0);

            var buttonsPanel = this.GetStackPanel();
            var yes = this.GetButton("Yes", 1);
            yes.Click += (a, c) =>
                             {
                                 // Order matters here. The progress text blocks are created before
                                 // the progress handler is attached, and both handlers are
                                 // attached before the download starts, so no early event is
                                 // missed.
                                 this.AddDownloadingControls();
                                 updater.DownloadUpdatesCompleted += updater_DownloadUpdatesCompleted;
                                 updater.DownloadUpdatesProgressChanged += updater_DownloadUpdatesProgressChanged;
                                 updater.DownloadUpdatesAsync();
                             };

            var no = this.GetButton("No", 1);
            // Only fades the panel out. The updater's state is left untouched.
            no.Click += (a, c) => this.HideControl();

            buttonsPanel.Children.Add(yes);
            buttonsPanel.Children.Add(no);
            yes.Focus();

            this.LayoutRoot.Children.Add(updatesAvailableTextBlock);
            this.LayoutRoot.Children.Add(buttonsPanel);
        }

        /// <summary>
        /// Добавляет контролы о загрузке.
        /// </summary>
        private void AddDownloadingControls()
        {
            this.ClearLayoutRoot();

            TextBlock downloadingTextBlock = this.GetTextBlock("Downloading...", 0);
            downloadingTextBlock.HorizontalAlignment = HorizontalAlignment.Left;
            downloadingTextBlock.Margin = new Thickness(10, 0, 0, 0);
            // Shares row 0 with the "Downloading..." text. The two are kept apart by left and
            // right alignment plus margins.
            var cancel = this.GetButton("Cancel", 0);
            cancel.HorizontalAlignment = HorizontalAlignment.Right;
            cancel.VerticalAlignment = VerticalAlignment.Center;
            cancel.Margin = new Thickness(0, 0, 10, 0);
            cancel.Click += (sender, e) => updater.CancelAsync();

            // Both progress text blocks sit in row 1. The percentage line's bottom margin of 30
            // and the bytes line's top margin of 10 push them apart vertically, so they show as
            // two lines.
            this.downloadingTextBlockPercentage = this.GetTextBlock(string.Empty, 1);
            this.downloadingTextBlockPercentage.Margin = new Thickness(10, 10, 10, 30);
            this.downloadingTextBlockBytes = this.GetTextBlock(string.Empty, 1);
            this.downloadingTextBlockBytes.Margin = new Thickness(0, 10, 0 , 0);

            this.LayoutRoot.Children.Add(downloadingTextBlock);
            this.LayoutRoot.Children.Add(this.downloadingTextBlockPercentage);
            this.LayoutRoot.Children.Add(this.downloadingTextBlockBytes);
            this.LayoutRoot.Children.Add(cancel);
        }

        /// <summary>
        /// Добавляет контролы о загрузки обновлений.
        /// </summary>
        /// <param name="updaterIsAlreadyDownloaded">if set to <c>true</c> the updater is already downloaded.</param>
        private void AddDownloadCompletedControls(bool updaterIsAlreadyDownloaded)
        {
            this.ClearLayoutRoot();

            TextBlock downloadingCompletedTextBlock = null;

            if (!updaterIsAlreadyDownloaded)
            {
                downloadingCompletedTextBlock = this.GetTextBlock("Download completed.", 0);
            }
            else
            {
                downloadingCompletedTextBlock = this.GetTextBlock("Updater is already downloaded.", 0);
            }

            var buttonsPanel = this.GetStackPanel();
            var updateNow = this.GetButton("Update now", 1);
            updateNow.Click += (a, c) =>
            {
                // Shutdown only requests the application to close. This handler keeps running, so
                // RunUpdater is still reached after it.
                Application.Current.Shutdown();
                updater.RunUpdater();
            };

            var updateLater = this.GetButton("Update later", 1);
            updateLater.Click += (a, c) => this.HideControl();

            buttonsPanel.Children.Add(updateNow);
            buttonsPanel.Children.Add(updateLater);
            updateNow.Focus();

            this.LayoutRoot.Children.Add(downloadingCompletedTextBlock);
            this.LayoutRoot.Children.Add(buttonsPanel);
        }

        /// <summary>
        /// Добавляет контролы сообщения.
        /// </summary>
        /// <param name="message">Сообщение.</param>
        private void AddMessageControls(string message)
        {
            this.ClearLayoutRoot();

            var messageTextBlock = this.GetTextBlock(message, 0);
            // Wrapping is needed because error messages include the formatted exception text and
            // can be long.
            messageTextBlock.TextWrapping = TextWrapping.Wrap;

            var ok = this.GetButton("OK", 1);
            ok.Click += (sender, e) => this.HideControl();

            this.LayoutRoot.Children.Add(messageTextBlock);
            this.LayoutRoot.Children.Add(ok);
        }

        #region Helpers

        /// <summary>
        /// Возвращает <see cref="Button" />.
        /// </summary>
        /// <param name="content">Содержимое.</param>
        /// <param name="gridRow">Свойство присоединенное свойство <see cref="Grid.Row" />.</param>
        /// <returns>
        /// Экзмепляр класса <see cref="Button" />.
        /// </returns>
        private Button GetButton(string content, int gridRow)
        {
            var button = new Button();
            button.Width = 70;
            button.Height = 30;
            // FindResource throws if "ButtonLightStyle" cannot be resolved from this control or
            // its ancestors.
            button.Style = (Style)FindResource("ButtonLightStyle");
            button.Content = content;
            button.SetValue(Grid.RowProperty, gridRow);
            button.Margin = new Thickness(10, 10, 10, 10);
            // Removes the dashed focus rectangle that Focus() would otherwise draw on the default
            // button.
            button.FocusVisualStyle = null;
            return button;
        }

        /// <summary>
        /// Получает <see cref="StackPanel" />.
        /// </summary>
        /// <returns>
        /// Экземпляр класса <see cref="StackPanel" />.
        /// </returns>
        private StackPanel GetStackPanel()
        {
            var stackPanel = new StackPanel();
            // Button panels always go in the second row, under the message text in row 0.
            stackPanel.SetValue(Grid.RowProperty, 1);
            stackPanel.Orientation = Orientation.Horizontal;
            stackPanel.HorizontalAlignment = HorizontalAlignment.Center;
            stackPanel.VerticalAlignment = VerticalAlignment.Center;

            return stackPanel;
        }

        /// <summary>
        /// Возвращает <see cref="TextBlock" />.
        /// </summary>
        /// <param name="text">Текст.</param>
        /// <param name="gridRow">Свойство присоединенное свойство <see cref="Grid.Row" />.</param>
        /// <returns>
        /// Экземпляр класса <see cref="TextBlock" />.
        /// </returns>
        private TextBlock GetTextBlock(string text, int gridRow)
        {
            var textBlock = new TextBlock();
            textBlock.Foreground = Brushes.Black;
            textBlock.Text = text;
            textBlock.HorizontalAlignment = HorizontalAlignment.Center;
            textBlock.VerticalAlignment = VerticalAlignment.Center;
            textBlock.SetValue(Grid.RowProperty, gridRow);

            return textBlock;
        }

        /// <summary>
        /// Скрывает границы контрола.
        /// </summary>
        private void HideControl()
        {
            // The storyboard holds its final opacity of 0 after it ends. The panel stays hidden
            // until ShowControl runs again.
            hideControlStoryboard.Begin();
        }

        #endregion
        #endregion
    }
}
