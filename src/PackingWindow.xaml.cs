/*
 * Drives a packing-inspection screen. An invoice number typed or scanned into txtSearchInvoice is
 * looked up through one of four SQL builders, chosen by AddonBramezaYn, m_iBasePackingData and a
 * deal-number fallback, and the lines that come back are shown in dataGrid1 through m_dtTable.
 * While a job is open, webcam frames from either an AForge device or an OpenCV capture loop are
 * previewed and written to an MP4 named after the invoice. Each product barcode scanned into
 * txtSearchProd raises a line's qtycheck until it reaches non_qty. Rescanning the same invoice, or
 * ProcEnd, records completion in the database and resets the screen through StopRecording,
 * RecordingHit and Base_Initalization. Flags such as m_bVideoYn, m_bVideoProgressYn, m_bFilmStopYn
 * and m_bInspectionYn carry the job state between handlers, the capture threads share the writer
 * fields with the UI thread under _writerLock, and voice prompts are mp3 resources played by a
 * background worker that keeps only the latest request.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;

using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;

using MjLib;
using MjWpfForms;
using MjWpfControls;

using Garbenix.DbObject;

using System.Data;

using Accord.Video.FFMPEG;
using AForge.Video.DirectShow;
using AForge.Video;

using ZXing;

using System.Speech.Synthesis;

using OpenCvSharp;
using OpenCvSharp.Extensions;
using Application = System.Windows.Application;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;
using Font = System.Drawing.Font;
using SolidBrush = System.Drawing.SolidBrush;
using Rectangle = System.Drawing.Rectangle;
using BitmapData = System.Drawing.Imaging.BitmapData;
using ImageLockMode = System.Drawing.Imaging.ImageLockMode;

using NAudio.Wave;


namespace Garbenix
{
    /// <summary>
    /// Interaction logic for PackingWindow.xaml
    /// </summary>
    public partial class PackingWindow : System.Windows.Window
    {
        /// <summary>
        /// One transform object is reused for every resize. ChangeSize only updates its ScaleX and
        /// ScaleY and assigns it as the content's LayoutTransform, so the whole layout scales from
        /// the size the window had when it was constructed.
        /// </summary>
        private ScaleTransform m_scale = new ScaleTransform();                          // 윈도우 크기설정

        /// <summary>
        /// Used only by ProcUpdateSale, which takes a new row from it and inserts the
        /// sale_packing_file record that ties the invoice to its video file.
        /// </summary>
        SalePackingFileTable m_dbObject = null;                                         //   Table명
        /// <summary>
        /// Lines of the invoice that is currently loaded, bound to dataGrid1, and null when no
        /// invoice is loaded. Its first row supplies the header labels, the invoice or deal number
        /// used by every UPDATE, and the stored video file name. Scans edit qtycheck and colorcheck
        /// directly in its rows.
        /// </summary>
        DataTable m_dtTable = null;

        IConfigManager m_cfgForm = null;                                                // 폼컨피그
        IConfigManager m_cfgGrid = null;                                                // 그리드컨피그

        /// <summary>
        /// Invoice number accepted by the last search that opened a job. RefreshSheet compares a
        /// later entry against it: the same number finishes the job and any other number is
        /// rejected. AForge frames also print it. Base_Initalization does not clear it, so it keeps
        /// the last value until the next successful search.
        /// </summary>
        string m_Invoiceno = string.Empty;

        /// <summary>
        /// Name of the product last found by barcode, drawn as the third text line on AForge
        /// frames. txtSearchProd_KeyDown clears it at the start of every scan, and ProcUpdateSale
        /// clears it at completion.
        /// </summary>
        string m_sProdNameScan = string.Empty;

        /// <summary>
        /// Set by the camera initializers: it becomes true once a device is found and, on the
        /// OpenCV path, opened. It decides whether m_bVideoProgressYn or m_bCheckProgressYn counts
        /// as the "job open" flag in RefreshSheet, ProcStop_Main, ProcEnd and CheckSale.
        /// </summary>
        bool m_bVideoYn = false;                                                        // 카메라 사용여부
        /// <summary>
        /// Bare file name of the current recording, without its directory, built as the invoice
        /// number plus "_Recording_", a 14-digit timestamp and ".mp4". ProcUpdateSale stores it in
        /// sale_packing_file and DeleteVideoFile deletes it. An empty value means there is nothing
        /// to delete.
        /// </summary>
        string m_OutPutFileName = string.Empty;                                         // 저장할 영상파일명
        /// <summary>
        /// Videos are kept under the application folder and the database stores only the file name,
        /// so btnViewShoot_Click can open a recording only on the machine that made it.
        /// </summary>
        string m_OutputDirectory = AppDomain.CurrentDomain.BaseDirectory + "\\패킹영상"; // 저장할 영상경로
        /// <summary>
        /// The capture threads read this flag on every frame. Once StopRecording sets it false, the
        /// next frame closes and releases whichever writer is open, so the file is finished on the
        /// capture thread shortly after the job ends rather than by StopRecording itself.
        /// </summary>
        bool m_bVideoProgressYn = false;                                                // 영상 진행 상태 false 대기 , true 시작
        /// <summary>
        /// Plays the role of m_bVideoProgressYn when no camera is usable. RefreshSheetAfter sets it
        /// when a job opens, and StopRecording or Base_Initalization clear it.
        /// </summary>
        bool m_bCheckProgressYn = false;                                                // 영상 미사용 시 진행 상태 
        /// <summary>
        /// Pause switch toggled by FilmStop_Main. While it is true the capture threads skip writing
        /// frames but keep the writer open. Any Enter in either search box resumes a paused
        /// recording before doing anything else.
        /// </summary>
        bool m_bFilmStopYn = false;                                                     // 영상 촬영 중단여부

        /// <summary>
        /// Window size taken right after InitializeComponent. ChangeSize divides every new size by
        /// these two values to get the scale factors.
        /// </summary>
        private double orginalWidth;
        private double originalHeight;

        /// <summary>
        /// Enumerated DirectShow video inputs. Both camera paths use it to detect whether any
        /// camera exists, and only the AForge path uses it to pick a device by moniker.
        /// </summary>
        private FilterInfoCollection _videoDevices;                                     // 카메라 장치목록
        /// <summary>
        /// AForge device started by InitializeCamera. Its NewFrame event runs VideoSource_NewFrame
        /// on the library's capture thread, and VideoSourceStop sets the field back to null.
        /// </summary>
        private VideoCaptureDevice _videoSource;                                        // 연결장치
        /// <summary>
        /// FFMPEG writer opened by StartRecording on the UI thread. It is then written, closed and
        /// released by VideoSource_NewFrame on the capture thread, or closed early by
        /// DeleteVideoFile.
        /// </summary>
        private VideoFileWriter videoWriter;                                            // 동영상 녹화

        /// <summary>
        /// Ticks once a second to refresh the clock label; Window_Closing stops it and drops the
        /// reference.
        /// </summary>
        DispatcherTimer m_Timer = null;                                                 // 타이머

        /// <summary>
        /// Created in Window_Loaded and disposed in Window_Closing. Only SpeakAsync speaks through
        /// it; SpeakAsync_New plays recorded mp3 prompts instead.
        /// </summary>
        SpeechSynthesizer m_Synth = null;                                               // 음성 처리클래스 ( 확인, 오류 등 )

        /// <summary>
        /// Read once from the application settings in the constructor. Besides choosing the load
        /// query, it decides which grid columns InitSpread hides and which table the completion,
        /// cancel and state UPDATE statements target.
        /// </summary>
        int m_iBasePackingData = 0;                                                     // 패킹 작업 가져오는 테이블 ( 0 : 박스문의발주서 c# , 1 : 건별발주서 qt )
        
        /// <summary>
        /// Only the value 0 selects the AForge path; every other value takes the OpenCV branches of
        /// each if/else. Read once in the constructor.
        /// </summary>
        int m_iFrameVideoType = 0;                                                      // 웹캠 호출 방식 ( 0 : AForge , 1 : OpenCV )
        /// <summary>
        /// Loop condition of the OpenCV preview task. InitializeCamera_Open sets it before starting
        /// the task, and VideoSourceStop clears it and then waits for the task to end.
        /// </summary>
        bool m_bIsPreviewing = false;                                                   // OpenCV 미리보기 중지 플래그
        /// <summary>
        /// A single Mat created once and overwritten by every Retrieve; after creation only the
        /// preview task reads it.
        /// </summary>
        Mat frame_open = null;                                                          // OpenCV 프레임 저장용 객체
        /// <summary>
        /// OpenCV capture opened on device index 0. Its frame size sizes the OpenCV writer, and
        /// Window_Closing refuses a direct close while it reports IsOpened.
        /// </summary>
        VideoCapture capture_open = null;                                               // 카메라 캡처 프레임
        /// <summary>
        /// Created by StartRecording_OpenCV on the UI thread. It is written and released by the
        /// preview task, or released early by DeleteVideoFile, in both cases under _writerLock.
        /// </summary>
        VideoWriter videoWriter_open = null;                                            // OpenCV 녹화 객체
        /// <summary>
        /// Holds the preview loop's task so VideoSourceStop can block until the loop has left
        /// before disposing capture_open.
        /// </summary>
        Task m_PreviewTask = null;                                                      // OpenCV 미리보기 루프
        /// <summary>
        /// Serializes writing a frame against closing or releasing a writer, between the capture
        /// threads and DeleteVideoFile on the UI thread.
        /// </summary>
        private readonly object _writerLock = new object();                             // 녹화 객체 쓰기/닫기 동기화

        /// <summary>
        /// True when the entered text was found as a sale_m.dealnum rather than as an invoice
        /// number. In that case m_dtTable carries a dealnum column, and ProcUpdateSale,
        /// ProcCancelSale and UpdatePackingState key their SQL on it. It is cleared at each new
        /// search, after completion and after a cancel.
        /// </summary>
        bool m_bDealNumUseYn = false;                                                   // 건별주문제 사용여부

        /// <summary>
        /// True when a search loads an invoice that is already inspected, and set again by
        /// ProcUpdateSale. Base_Initalization clears it. While it is true, ProcStop_Main offers to
        /// cancel the completion instead of aborting a running job.
        /// </summary>
        bool m_bInspectionYn = false;                                                   // 검수완료된 자료 여부

        /// <summary>
        /// When true, the load queries list the components of set products as separate rows with a
        /// child_seq column, and the grid's primary key includes child_seq.
        /// </summary>
        bool m_bIsProdSetChildShow = false;                                             // 세트상품 구성품 표시여부


        /// <summary>
        /// The grid config is looked up by the form config's ID, so m_cfgForm must be obtained
        /// before m_cfgGrid.
        /// </summary>
        public PackingWindow()
        {
            // Must run first, because the text box subscribed below and the Width and Height read
            // as the scaling base exist only after the XAML is loaded.
            InitializeComponent();

            // 송장번호 텍스트박스에서 Enter 키 이벤트에 PreviewKeyDown 연동
            this.txtSearchInvoice.PreviewKeyDown += new System.Windows.Input.KeyEventHandler(txtSearchInvoice_PreviewKeyDown);

            // Packing-file rows are written through this table object on the shared connection
            // GVar.Db.
            m_dbObject = new SalePackingFileTable(GVar.Db);
            // The form config is keyed by this class's type name, and Window_Closing later writes
            // the WindowState value into it.
            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
            m_cfgGrid = GMod.GetUserGridConfig(m_cfgForm.GetID());

            // Taken before any SizeChanged event, so the base is the designed size rather than a
            // restored or maximized one.
            this.orginalWidth = this.Width;
            this.originalHeight = this.Height;

            // Neither this setting nor Camera_Method is read again in this window, so a change to
            // either takes effect only in a newly opened window.
            m_iBasePackingData = Garbenix.Properties.Settings.Default.BasePackingType;

            m_iFrameVideoType = Garbenix.Properties.Settings.Default.Camera_Method;

            m_bDealNumUseYn = false;

            // The prompt table built next maps each key passed to SpeakAsync_New to an mp3
            // resource. A key that is missing from it plays nothing.
            m_bInspectionYn = false;

            // 안내 음성 mp3 리소스
            m_Mp3Resources = new Dictionary<string, byte[]>()
            {
                { "검수가완료된제품입니다", Garbenix.Properties.Resources.검수가완료된제품입니다 },
                { "검수가진행중인상태가아닙니다", Garbenix.Properties.Resources.검수가진행중인상태가아닙니다 },
                { "모든상품의검수스캔이완료되었습니다", Garbenix.Properties.Resources.모든상품의검수스캔이완료되었습니다 },
                { "상품의체크수량이초과되었습니다", Garbenix.Properties.Resources.상품의체크수량이초과되었습니다 },
                { "송장번호를잘못입력하였습니다", Garbenix.Properties.Resources.송장번호를잘못입력하였습니다 },
                { "스캔을시작합니다", Garbenix.Properties.Resources.스캔을시작합니다 },
                { "이미검수완료된송장입니다", Garbenix.Properties.Resources.이미검수완료된송장입니다 },
                { "작업을중지합니다", Garbenix.Properties.Resources.작업을중지합니다 },
                { "정말패킹완료처리된자료를취소하시겠습니까", Garbenix.Properties.Resources.정말_패킹완료처리된자료를_취소하시겠습니까 },
                { "주문상품이아닙니다", Garbenix.Properties.Resources.주문상품이아닙니다 },
                { "체크수량이초과되었습니다", Garbenix.Properties.Resources.체크수량이초과되었습니다 },
                { "촬영을시작합니다", Garbenix.Properties.Resources.촬영을시작합니다 },
                { "촬영을잠시중지합니다", Garbenix.Properties.Resources.촬영을잠시중지합니다 },
                { "촬영을재개합니다", Garbenix.Properties.Resources.촬영을재개합니다 },
                { "촬영을종료합니다", Garbenix.Properties.Resources.촬영을종료합니다 },
                { "촬영중인상태가아닙니다", Garbenix.Properties.Resources.촬영중인상태가아닙니다 },
                { "해당바코드로상품을찾을수없습니다", Garbenix.Properties.Resources.해당바코드로상품을찾을수없습니다 },
                { "검색한송장번호는없는자료입니다", Garbenix.Properties.Resources.검색한송장번호는없는자료입니다 },
                { "설치된카메라가없습니다검수시영상촬영은되지않습니다", Garbenix.Properties.Resources.설치된카메라가없습니다검수시영상촬영은되지않습니다 },
                { "확인", Garbenix.Properties.Resources.확인 },
             
            };
        }

        #region <윈도우 초기화>
        
        /// <summary>
        /// If the common load check fails, the window closes before the speech engine and the timer
        /// exist, which is why Window_Closing tests both for null.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (GMod.WindowLoadedCommon(this, m_cfgForm) == false)
            {
                this.Close();
                return;
            }

            DevExpress.Xpf.Core.ThemeManager.SetThemeName(this.dataGrid1, "VS2010");

            
            m_Synth = new SpeechSynthesizer();                                              // 음성 초기화 시작
            // SpeechSynthesizer volume runs from 0 to 100, so this is its loudest setting.
            m_Synth.Volume = 100;


            // 타이머            
            m_Timer = new DispatcherTimer();
            // One-second interval; each tick only rewrites the clock label.
            m_Timer.Interval = TimeSpan.FromSeconds(1); // 1초마다 호출
            m_Timer.Tick += Timer_Tick;
            m_Timer.Start();

            // Column formats and visibility need both the grid created by InitializeComponent and
            // the global configuration, and both are available by the time Loaded fires.
            InitSpread();
        }

        /// <summary>
        /// Applies number formats, then hides the columns that the current data source does not
        /// fill. With m_iBasePackingData 0 and no AddonBramezaYn, the box-space query selects no
        /// price, sup_amt, vat, dc or tot_amt, so those columns are hidden. Mode 1 and the addon
        /// query select no box_name, so that column is hidden instead.
        /// </summary>
        private void InitSpread()
        {
            dataGrid1.SetMjStyle(m_cfgGrid, this, MjDataGrid.MjDataGridStyle.MasterRow, MjDataGrid.CustomSummaryType.MasterDetail, true);

            // Decimal places for the quantity, price and amount columns come from the database
            // configuration. Box and piece counts are always shown as whole numbers.
            dataGrid1.SetColumnTypeNumber("qtycheck", GVar.ConfigDB.OptQtyDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("qty", GVar.ConfigDB.OptQtyDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("price", GVar.ConfigDB.OptPriceDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("sup_amt", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("vat", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("dc", GVar.ConfigDB.OptAmtDecNum, false, false, true);
            dataGrid1.SetColumnTypeNumber("tot_amt", GVar.ConfigDB.OptAmtDecNum, false, false, true);

            dataGrid1.SetColumnTypeNumber("box_qty", 0, false, false, true);            //박스수량
            dataGrid1.SetColumnTypeNumber("pce_qty", 0, false, false, true);            //낱개수량

            // Box and piece columns are shown only when box units are enabled globally.
            if ( GVar.IsBoxUse == true )
            {
                dataGrid1.SetColumnHidden("box_qty", false);
                dataGrid1.SetColumnHidden("pce_qty", false);
            }
            else
            {
                dataGrid1.SetColumnHidden("box_qty", true);
                dataGrid1.SetColumnHidden("pce_qty", true);
            }

            //UI 분기처리 - 웹매출건일 경우 컬럼 비노출        
            if ( GVar.ConfigDB.AddonBramezaYn == true )                       // 웹매출건
            {   
                // Hiding the column and removing it from the column chooser together keeps the
                // user from bringing the empty column back.
                dataGrid1.Columns.GetColumnByFieldName("box_name").Visible = false;
                dataGrid1.Columns.GetColumnByFieldName("box_name").ShowInColumnChooser = false;                
            }
            else
            {
                // 내보내기 양식 분기 처리
                if (m_iBasePackingData == 0)        // 박스문의주문서
                {
                    dataGrid1.Columns.GetColumnByFieldName("price").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("price").ShowInColumnChooser = false;

                    dataGrid1.Columns.GetColumnByFieldName("sup_amt").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("sup_amt").ShowInColumnChooser = false;

                    dataGrid1.Columns.GetColumnByFieldName("vat").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("vat").ShowInColumnChooser = false;

                    dataGrid1.Columns.GetColumnByFieldName("dc").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("dc").ShowInColumnChooser = false;

                    dataGrid1.Columns.GetColumnByFieldName("tot_amt").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("tot_amt").ShowInColumnChooser = false;
                }
                else                                // 건별주문서
                {
                    dataGrid1.Columns.GetColumnByFieldName("box_name").Visible = false;
                    dataGrid1.Columns.GetColumnByFieldName("box_name").ShowInColumnChooser = false;
                }
            }
        }

        // 현재 시간 텍스트 표시 타이머
        private void Timer_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            // DispatcherTimer raises Tick on the window's dispatcher thread, so the label can be
            // set directly.
            currentTimeText.Text = now.ToString("[yyyy-MM-dd HH:mm:ss]");
        }


        /// <summary>
        /// Order matters here. A close that did not come through btnClose_Click is cancelled while
        /// a camera is still running, so the capture thread is always stopped by VideoSourceStop
        /// first. After that, the timer, audio worker, speech engine and both writers are shut down
        /// before the layout and window state are saved. Any exception is shown, and the window
        /// still closes because e.Cancel stays false.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // 종료버튼을 거치지 않은 닫기(닫기버튼, alt + f4 등)는 카메라 사용중이면 막는다.
                if (!_isClosing )
                {
                    // 카메라 사용중인지 확인
                    if (m_iFrameVideoType == 0)
                    {
                        // On the AForge path the camera counts as in use only while the source is
                        // running.
                        if (_videoSource != null && _videoSource.IsRunning)
                        {
                            //카메라가 사용중일경우
                            MessageBox.Show("종료버튼을 클릭하여 주십시오.", "확인");
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // On the OpenCV path, VideoSourceStop disposes and nulls capture_open, so
                        // after btnClose_Click this check passes. A capture that failed to open
                        // never blocks closing.
                        if (capture_open != null)
                        {
                            if (capture_open.IsOpened() == true)
                            {
                                MessageBox.Show("종료버튼을 클릭하여 주십시오.", "확인");
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                }

                if (m_Timer != null)
                {
                    m_Timer.Stop();
                    m_Timer = null;
                }

                // 재생 중인 음원 중단 및 워커 종료
                lock (_audioLock)
                {                    
                    // _audioClosing makes the worker return at its next wake-up and makes
                    // SpeakAsync_New drop new requests. The flag also ends a prompt that is
                    // playing at the next 50 ms poll in PlayMp3Blocking. Set wakes a worker that
                    // is waiting.
                    _audioClosing = true;
                    _pendingMsg = null;
                    _audioStopRequest = true;
                    _audioSignal.Set();
                }

                // Disposing the synthesizer also ends any speech queued through SpeakAsync.
                if (m_Synth != null)
                {
                    m_Synth.Dispose();
                    m_Synth = null;
                }

                // FFMPEG 뒷정리
                if (videoWriter != null)
                {
                    // Closing the FFMPEG writer finishes the MP4. Each call has its own try, so a
                    // failure in one does not skip the rest of the shutdown.
                    try
                    {
                        if (videoWriter.IsOpen) videoWriter.Close();
                    }
                    catch { }

                    try { videoWriter.Dispose(); } catch { }
                    videoWriter = null;
                }

                // Release finishes the OpenCV file before the object is disposed.
                if (videoWriter_open != null)
                {
                    try { videoWriter_open.Release(); } catch { }
                    try { videoWriter_open.Dispose(); } catch { }
                    videoWriter_open = null;
                }

                // Common close handling runs first, then the grid layout and the maximized state
                // are stored.
                GMod.WindowClosingCommon(this, m_cfgForm);
                dataGrid1.MjSaveLayout();

                if (WindowState == WindowState.Maximized)
                    m_cfgForm.SetValue("WindowState", "Maximized");
                else
                    m_cfgForm.SetValue("WindowState", "");

                // Closing this window maximizes the application's main window again, which is cast
                // to the MainWindow type.
                if (System.Windows.Application.Current.MainWindow != null)
                {
                    MainWindow mainWindow = (MainWindow)System.Windows.Application.Current.MainWindow;
                    mainWindow.WindowState = WindowState.Maximized;
                }
            }
            catch (Exception ep)
            {
                MessageBox.Show(ep.Message, "종료오류");
            }

        }
        #endregion


        #region <닫기버튼 클릭/카메라연결헤제>


        /// <summary>
        /// 닫기버튼 클릭
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Guards against a second click while shutdown runs. The flag also tells
            // Window_Closing to skip its camera check and makes SpeakAsync_New ignore new prompts.
            if (_isClosing) return;
            _isClosing = true;

            try
            {
                // Cuts any prompt that is playing before the blocking camera stop.
                StopPlayback();

                // Stops capture before Close, so no frame handler touches the window or a writer
                // after it closes, and Window_Closing then finds the camera stopped.
                VideoSourceStop();

                Close();
            }
            catch
            {
                // 창을 닫을 때 종료 처리 중에 에러가 발생해도 무시함
            }
        }
        #endregion 



        /// <summary>
        /// Stops whichever capture path is active and blocks the UI thread until its thread has
        /// finished. Called by btnClose_Click, and by btnSetUp_Click before it runs InitFormConfig
        /// again.
        /// </summary>
        private void VideoSourceStop()
        {
            if (m_iFrameVideoType == 0)
            {
                // AForge 로 호출 방식
                if (_videoSource != null && _videoSource.IsRunning)
                {
                    // WaitForStop blocks until the AForge thread exits, which is why the frame
                    // handler posts to the UI without waiting. The handler is then detached and
                    // the field nulled, so later checks treat the camera as stopped. A source that
                    // is not running is left untouched.
                    _videoSource.SignalToStop();
                    _videoSource.WaitForStop();
                    _videoSource.NewFrame -= VideoSource_NewFrame;
                    _videoSource = null;
                }
            }
            else
            {
                // OpenCV 방식
                m_bIsPreviewing = false;
                // The loop does not wait on this thread, so it can be waited for before its
                // capture is disposed.
                if (m_PreviewTask != null) Task.WaitAny(m_PreviewTask);
                // Disposed only after the loop has finished, since the loop calls Grab and
                // Retrieve on this object.
                if (capture_open != null)
                {
                    capture_open.Dispose();
                    capture_open = null;                    
                }
            }            
        }
        

        #region 창 리사이즈 기능
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {            
            // The scale factors follow every size change, including maximize and restore.
            ChangeSize(e.NewSize.Width, e.NewSize.Height);
        }
        #endregion


        #region <폼설정>
        /// <summary>
        /// Runs after the first render. Without the VIEW_OR_USE right for this form, the window
        /// closes before any camera is opened; otherwise the camera and command barcodes are set up
        /// and focus goes to the invoice box.
        /// </summary>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
            if (GVar.Auth.CheckAuth(this.GetType().Name, AuthorityType.VIEW_OR_USE, false, true, true) == false)
            {
                this.Close();
                return;
            }

            InitFormConfig();

            // Focus starts in the invoice box because the first scan of every job is the invoice
            // number.
            this.txtSearchInvoice.Focus();          // 포커스 셋팅

        }


        /// <summary>
        /// 폼 초기값 셋팅
        /// </summary>
        private void InitFormConfig()
        {
            // Runs once after the first render and again after the setup dialog is confirmed,
            // which stops the camera first. Every run therefore opens the camera afresh, redraws
            // the three command barcodes from the current settings and re-reads the set-component
            // option.
            if (m_iFrameVideoType == 0)
            {
                InitializeCamera();                                                  // 카메라 초기화
            }
            else
            {
                InitializeCamera_Open();
            }

            // The barcode images are drawn from configuration values, so they are regenerated
            // whenever the settings may have changed.
            InitBacodeJob();                                                        // 내장 바코드 집어넣기

            // 세트상품 구성품 표시여부
            if (GVar.ConfigDB.AddonHmh563Yn == true)
            {
                // The setting is read only when the AddonHmh563Yn addon is on; the default text
                // "False" means components are not shown.
                m_bIsProdSetChildShow = bool.Parse(GVar.ConfigDB.GetValue("패킹_세트상품_구성품표시", false.ToString()));
            }
            else
            {
                m_bIsProdSetChildShow = false;
            }
        }
        #endregion
        

        #region <영상촬영 저장>

        /// <summary>
        /// 카메라장치 초기화 셋팅
        /// </summary>
        private void InitializeCamera()
        {
            // Picks the device saved in Camera_Setup if it is still attached, otherwise the first
            // device, and starts AForge capture with VideoSource_NewFrame attached. m_bVideoYn
            // becomes true as soon as any device is listed.
            bool isValidDevice = false;                      // 체크용
            string MonikerString = string.Empty;

            m_bVideoYn = false;
            _videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);  // 장치연결 셋팅

            // With no camera, a placeholder image is shown and m_bVideoYn stays false, so jobs run
            // through m_bCheckProgressYn without recording.
            if (_videoDevices.Count == 0)
            {
                //카메라 장치가 없을경우
                previewImage.Source = new BitmapImage(new Uri("/Images/패킹_기본카메라.png", UriKind.Relative));
                m_bVideoYn = false;
                SpeakAsync_New("설치된카메라가없습니다검수시영상촬영은되지않습니다");
                // The spoken prompt is played by the audio worker on its own thread, so it is
                // heard while this blocking message box is open.
                MessageBox.Show("설치된 카메라가 없습니다.\n검수시 영상촬영은 되지 않습니다.", "확인");
            }
            else
            {
                m_bVideoYn = true;

                //  카메라 장치 목록에 등록된 장치와 일치하는지 확인
                MonikerString = Garbenix.Properties.Settings.Default.Camera_Setup.ToString();
                // An empty saved moniker skips the search and falls straight through to the first
                // device.
                if (MonikerString != "")
                {
                    foreach (FilterInfo device in _videoDevices)
                    {
                        if (MonikerString == device.MonikerString)
                        {
                            isValidDevice = true;
                            break;
                        }
                    }
                }
                // Example: a saved camera that has been unplugged is not found in the list, so the
                // device at index 0 is used instead.
                if (!isValidDevice) MonikerString = _videoDevices[0].MonikerString;

                _videoSource = new VideoCaptureDevice(MonikerString);
                _videoSource.NewFrame += new NewFrameEventHandler(VideoSource_NewFrame);     // 캡쳐시 이벤트 연결
                // Start returns at once; from then on, frames arrive on AForge's own thread.
                _videoSource.Start();
            }
        }


        // 비디오 프레임 처리
        private Bitmap AddTimeToFrame(Bitmap frame)
        {
            // Draws three white Arial 24 lines at y 10, 45 and 80: the recording time, the invoice
            // number and the last scanned product name. It draws onto the frame it is given and
            // returns the same Bitmap, so the preview that VideoSource_NewFrame builds from that
            // frame also shows the text while recording.
            DateTime now = DateTime.Now;
            string timestampText = "녹화일시 : " + now.ToString("[yyyy-MM-dd HH:mm:ss]");

            Graphics g = Graphics.FromImage(frame);
            Font font = new System.Drawing.Font("Arial", 24);
            System.Drawing.Brush brush = new SolidBrush(System.Drawing.Color.White);
            System.Drawing.PointF position = new System.Drawing.PointF(10, 10);

            g.DrawString(timestampText, font, brush, position);
            g.DrawString("송장번호 : " + m_Invoiceno, font, brush, new System.Drawing.PointF(10, 45));

            g.DrawString(m_sProdNameScan, font, brush, new System.Drawing.PointF(10, 80));
            g.Dispose(); font.Dispose(); brush.Dispose();

            return frame;
        }


        /// <summary>
        /// 카메라 화면 출력 및 영상 녹화 처리
        /// </summary>
        private void VideoSource_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            // Called on the AForge capture thread for each frame. It first writes the frame if a
            // writer is open and not paused, closes the writer once the job has ended, and then
            // posts a frozen copy of the frame to previewImage.
            try
            {
                if (eventArgs.Frame != null)
                {
                    // 녹화
                    lock (_writerLock)
                    if (videoWriter != null && videoWriter.IsOpen)
                    {
                        // While paused, the frame is skipped but the writer stays open, so the
                        // file continues where it stopped.
                        if (m_bFilmStopYn == false)
                        {
                            // 이미지에 시간 추가 캡처
                            Bitmap bitmap1 = AddTimeToFrame(eventArgs.Frame);
                            // The text is burned into the frame itself, so it appears both in the
                            // file and in the preview built from the same Bitmap below.
                            videoWriter.WriteVideoFrame(bitmap1);
                        }

                        // 녹화중단 flag 확인
                        if (m_bVideoProgressYn == false)                    
                        {
                            // This is where StopRecording takes effect on the AForge path: the
                            // first frame after m_bVideoProgressYn turns false closes the file. If
                            // no frame arrives, the file stays open until DeleteVideoFile or
                            // Window_Closing closes it.
                            videoWriter.Close();
                            videoWriter.Dispose();
                            videoWriter = null;
                        }
                    }


                    // UI 프레임 표시
                    if (_videoSource != null && _videoSource.IsRunning)
                    {
                        // NewFrame is raised on the AForge capture thread. The image is made and
                        // frozen here and set through the dispatcher without waiting, because
                        // VideoSourceStop waits for this thread on the UI thread.
                        // Round trip through a BMP stream with OnLoad caching so the
                        // BitmapImage holds its own copy of the pixels before the stream is
                        // disposed.
                        BitmapSource bitmapSource = BitmapToImageSource(eventArgs.Frame);
                        // Freezing lets the BitmapSource be used on the UI thread even though it
                        // was created on the capture thread.
                        bitmapSource.Freeze();
                        Dispatcher.BeginInvoke(new Action(() =>
                        {
                            previewImage.Source = bitmapSource;
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Used only by the AForge path. The returned image is not frozen here; the caller freezes
        /// it before handing it to the dispatcher.
        /// </summary>
        private BitmapSource BitmapToImageSource(Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                ms.Position = 0;

                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }

        /// <summary>
        /// OpenCV variant. The DirectShow device list is used only to detect that some camera
        /// exists; capture then opens index 0 regardless of Camera_Setup. On success the single Mat
        /// is created and the preview task is started. On failure m_bVideoYn stays false and jobs
        /// run without recording.
        /// </summary>
        private void InitializeCamera_Open()
        {
            try
            {
                string MonikerString = string.Empty;
                m_bVideoYn = false;

                _videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                if (_videoDevices.Count == 0)
                {
                    //카메라 장치가 없을경우
                    previewImage.Source = new BitmapImage(new Uri("/Images/패킹_기본카메라.png", UriKind.Relative));
                    m_bVideoYn = false;
                    SpeakAsync_New("설치된카메라가없습니다검수시영상촬영은되지않습니다");
                    MessageBox.Show("설치된 카메라가 없습니다.\n검수시 영상촬영은 되지 않습니다.", "확인");
                    return;
                }
                else
                {
                    // 첫번째 웹캠(index 0)을 DirectShow로 연다.
                    capture_open = new VideoCapture(0, VideoCaptureAPIs.DSHOW);
                    // When another program holds the camera, the capture stays assigned but
                    // unopened. Window_Closing checks IsOpened, so it does not block closing.
                    if (!capture_open.IsOpened())
                    {
                        m_bVideoYn = false;
                        MessageBox.Show("카메라가 이미 다른 프로그램에서 사용중입니다.\n검수시 영상촬영은 되지 않습니다.", "확인");
                        return;
                    }
                    else
                    {
                        // 프레임 저장용 Mat 객체는 한번만 생성한다.
                        frame_open = new Mat();
                        m_bVideoYn = true;

                        // 카메라 캡쳐 시작
                        m_bIsPreviewing = true;
                        // m_bIsPreviewing must already be true when the task starts, or the loop
                        // would exit before its first frame.
                        OpenCvVideoStart();
                    }
                }                
            }
            catch (Exception ex)
            {
                MessageBox.Show("카메라 셋팅시 오류발생 : " + ex.Message);
            }
        }

        /// <summary>
        /// An async void method started from the UI thread. The loop runs on a pool thread, and
        /// awaiting it brings any exception from the loop back to this catch on the UI thread.
        /// m_PreviewTask is assigned before the await so that VideoSourceStop can wait on it.
        /// </summary>
        private async void OpenCvVideoStart()
        {
            try
            {
                await (m_PreviewTask = Task.Run(() =>
                {
                    // Read without a lock once per frame, so the loop finishes at most one more
                    // frame after VideoSourceStop clears it.
                    while (m_bIsPreviewing)
                    {                        
                        // 웹캠으로 부터 데이터 갱신
                        capture_open.Grab();
                        // Every frame overwrites the same Mat, so the preview copy and the file
                        // write below must both happen before the next Retrieve.
                        capture_open.Retrieve(frame_open);
                        
                        if (!frame_open.Empty())
                        {
                            // The frame is converted here, before the next Retrieve overwrites
                            // frame_open, and set without waiting, so VideoSourceStop can wait
                            // for this loop on the UI thread.
                            // Mat 자료형을 Bitmap 자료형으로 변환하여 프레임 표시
                            Bitmap image = MatToBitmap(frame_open);
                            // BitmapSource.Create copies the pixel buffer, so the GDI Bitmap can
                            // be disposed immediately afterwards.
                            BitmapSource bitmapSource = BitmapToBitmapSource(image);
                            image.Dispose();
                            bitmapSource.Freeze();
                            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                previewImage.Source = bitmapSource;
                            }));

                            // 녹화
                            lock (_writerLock)
                            if (m_bFilmStopYn == false)
                            {
                                // The raw Mat is written with no text overlay, since
                                // AddTimeToFrame is used only on the AForge path.
                                if (videoWriter_open != null)
                                {
                                    videoWriter_open.Write(frame_open);
                                }
                            }

                            lock (_writerLock)
                            if (m_bVideoProgressYn == false)
                            {
                                // This is where StopRecording takes effect for OpenCV: the first
                                // frame after m_bVideoProgressYn turns false releases the writer
                                // and finishes the file.
                                if (videoWriter_open != null)
                                {
                                    videoWriter_open.Release();
                                    videoWriter_open.Dispose();
                                    videoWriter_open = null;
                                }
                            }

                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                // Reached when the loop throws. The task has ended by then, so the preview stops.
                MessageBox.Show("카메라 출력/촬영시 오류발생 : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns a new Bitmap on each call; the caller disposes it after copying.
        /// </summary>
        private Bitmap MatToBitmap(Mat mat)
        {
            return OpenCvSharp.Extensions.BitmapConverter.ToBitmap(mat);
        }

        /// <summary>
        /// Locks the whole bitmap read-only and hands its buffer to WPF as Bgr24, which matches a
        /// three-channel 8-bit frame. The buffer length is stride times height: a 640×480 frame at
        /// 3 bytes per pixel has a stride of 1920 and takes 921,600 bytes.
        /// </summary>
        private BitmapSource BitmapToBitmapSource(Bitmap bitmap)
        {
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            BitmapSource bitmapSource = BitmapSource.Create(
                bitmapData.Width, bitmapData.Height,
                bitmap.HorizontalResolution, bitmap.VerticalResolution,
                System.Windows.Media.PixelFormats.Bgr24, null,
                bitmapData.Scan0, bitmapData.Stride * bitmapData.Height,
                bitmapData.Stride);

            // Unlocking right after Create is possible because Create has already copied the
            // pixels.
            bitmap.UnlockBits(bitmapData);
            return bitmapSource;
        }

        #endregion
        
        #region <창 크기 조정>
        /// <summary>
        /// 창 크기 조정 (수정하지 마셈)
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        private void ChangeSize(double width, double height)
        {
            // Each axis scales on its own, so the layout can stretch. Example: a window designed
            // at 1280×720 and resized to 1920×900 gets ScaleX 1.5 and ScaleY 1.25.
            m_scale.ScaleX = width / this.orginalWidth;
            m_scale.ScaleY = height / this.originalHeight;

            FrameworkElement FE = this.Content as FrameworkElement;

            // LayoutTransform, unlike RenderTransform, makes the layout itself measure and arrange
            // at the scaled size.
            FE.LayoutTransform = m_scale;

        }
        #endregion




        #region <상단 버튼바 이미지>
        /// <summary>
        /// 가운데에 있는 버튼들 초기값 넣기
        /// </summary>
        private void InitBacodeJob()
        {            
            // Each image is a CODE_128 barcode of "COM" plus a configured value, the same strings
            // SystemBacode compares scans against, so scanning an image on screen triggers its
            // action. This first image triggers ProcEnd, the next FilmStop_Main and the last
            // ProcStop_Main.
            InitBacodeJob_VideoEnd();           // 저장 후 영상촬영종료 이미지 넣기
            InitBacodeJob_VideoStop();          // 이미지 넣기
            InitBacodeJob_ProcStop();
        }

        private void InitBacodeJob_VideoEnd()
        {            
            var strText = string.Empty;

            // Example: a configured value of "9" yields the barcode text "COM9".
            strText = "COM" + GVar.ConfigDB.GetValue("패킹_저장후촬영종료바코드", "");

            // Rendered at 300×100 pixels.
            var barcodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new ZXing.Common.EncodingOptions
                {
                    Height = 100,
                    Width = 300
                }
            };

            var bitmap = barcodeWriter.Write(strText);

            // The GDI bitmap reaches the WPF Image control through an HBITMAP converted into a
            // BitmapSource.
            var hBitmap = bitmap.GetHbitmap();
            var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.img_VideoEnd.Source = bitmapSource;
        }

        /// <summary>
        /// Image for the value that SystemBacode binds to FilmStop_Main.
        /// </summary>
        private void InitBacodeJob_VideoStop()
        {
            var strText = string.Empty;
            strText = "COM" + GVar.ConfigDB.GetValue("패킹_촬영종료바코드", "");

            var barcodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new ZXing.Common.EncodingOptions
                {
                    Height = 100,
                    Width = 300
                }
            };

            var bitmap = barcodeWriter.Write(strText);

            var hBitmap = bitmap.GetHbitmap();
            var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.img_VideoStop.Source = bitmapSource;
        }

        /// <summary>
        /// Image for the value that SystemBacode binds to ProcStop_Main.
        /// </summary>
        private void InitBacodeJob_ProcStop()
        {
            var strText = string.Empty;
            strText = "COM" + GVar.ConfigDB.GetValue("패킹_작업취소바코드", "");

            var barcodeWriter = new BarcodeWriter
            {
                Format = BarcodeFormat.CODE_128,
                Options = new ZXing.Common.EncodingOptions
                {
                    Height = 100,
                    Width = 300
                }
            };

            var bitmap = barcodeWriter.Write(strText);

            var hBitmap = bitmap.GetHbitmap();
            var bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            this.img_ProcStop.Source = bitmapSource;
        }

        #endregion

        
        /// <summary>
        /// Handles a manual edit of qtycheck in the grid. A line already marked complete
        /// (colorcheck "1") keeps its old value, and a count above non_qty is refused with a beep,
        /// a prompt and a message. An accepted value is committed and handed to ChangeMainScanQty,
        /// which may mark the line complete.
        /// </summary>
        private void dataview_Main_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // 값이 변경이 없으면 처리할 내용이 없다.
            if (e.OldValue == e.Value) return;

            var cRow = (DataRowView)dataGrid1.GetRow(e.RowHandle);
            var dataRow = ((DataRowView)e.Row).Row;
            int nRow = dataGrid1.GetListIndexByRowHandle(e.RowHandle);

            string lsTemp = dataRow["pname"].ToString() + " " +  dataRow["pnorm"].ToString();  

            if (e.Column.FieldName == "qtycheck")
            {
                if (dataRow["colorcheck"].ToString() == "1")
                {
                    SpeakAsync_New("검수가완료된제품입니다");
                    // Writing the old value back inside the handler restores the cell, and the
                    // prompt tells the operator why.
                    dataRow[e.Column.FieldName] = e.OldValue;
                    return;
                }

                // Example: with non_qty 5, an entry of 6 fails the check below and restores the
                // previous count, while an entry of 5 passes.
                double ldRealQty = double.Parse(dataRow["non_qty"].ToString());
                double ldQty = double.Parse(e.Value.ToString());
                
                if(ldQty > ldRealQty)
                {
                    // A 2000 Hz beep lasting one second precedes the prompt and message;
                    // Console.Beep holds the UI thread for that second.
                    Console.Beep(2000, 1000);
                    SpeakAsync_New("상품의체크수량이초과되었습니다");
                    MessageBox.Show("[" + lsTemp + "]" + " 상품의 체크수량이 초과 되었습니다.", "확인");
                    dataRow[e.Column.FieldName] = e.OldValue;
                    return;
                }
            }

            // Commits a value that is still held as a proposed version, so ChangeMainScanQty reads
            // the new count.
            if (dataRow.RowState == DataRowState.Unchanged && dataRow.HasVersion(DataRowVersion.Proposed)) dataRow.EndEdit();


            if (e.Column.FieldName == "qtycheck") ChangeMainScanQty(dataRow);
        }

        /// <summary>
        /// 검수완료, 바코드 스캔수량 증가 처리
        /// </summary>
        /// <param name="_nRow"></param>
        private void ChangeMainScanQty(DataRow _nRow)
        {
            // non_qty와 qtycheck가 맞으면 검수완료 표시
            if (_nRow["non_qty"].ToString() == _nRow["qtycheck"].ToString())
            {
                // The test above compares the string forms of the two cells. On a match, a line
                // that is already complete only gets the voice prompt; otherwise it is turned
                // complete.
                if (_nRow["colorcheck"].ToString() == "1")
                {
                    SpeakAsync_New("검수가완료된제품입니다");
                }
                else
                {
                    // AcceptChanges keeps the row in the Unchanged state, so this edit does not
                    // leave a pending change on it.
                    _nRow["colorcheck"] = 1;
                    _nRow.AcceptChanges();
                    SpeakAsync_New("확인");
                }
            }
            else
            {
                // A partial count on an incomplete line is acknowledged with the short
                // confirmation prompt.
                if (_nRow["colorcheck"].ToString() == "0")
                {
                    SpeakAsync_New("확인");
                }

            }                        
            
            // Re-checks the whole invoice. CheckSale announces when every line is complete, and
            // its return value is not needed here.
            CheckSale();
        }
        
        /// <summary>
        /// 그리드 체크수량 에디터 클릭시 셀렉트올 처리
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataview_Main_ShownEditor(object sender, EditorEventArgs e)
        {
            // The selection is posted to the dispatcher so it runs after the editor has loaded its
            // text, letting the next typed number replace the old count.
            var cRow = (DataRowView)e.Row;

            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                e.Editor.SelectAll();
            }));
        }


        /// <summary>
        /// 그리드 체크수량 포커스 발생시 에디터 발동
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataview_Main_GotFocus(object sender, RoutedEventArgs e)
        {
            // With a single line, the focused grid opens its editor at once, so a count can be
            // typed without clicking the cell.
            if (m_dtTable != null && m_dtTable.Rows.Count == 1)
            {
                if (dataview_Main.ActiveEditor == null)
                {
                    dataview_Main.ShowEditor();
                }
            }
        }


        /// <summary>
        /// 그리드뷰 복사기능
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGrid1_CopyingToClipboard(object sender, CopyingToClipboardEventArgs e)
        {
            // Copies only the focused cell's value as text and marks the event handled, replacing
            // the grid's default copy of the selected rows.
            try
            {
                var columnar = dataGrid1.View as TableView;

                if (columnar != null)
                {
                    int rowHandle = columnar.FocusedRowHandle;
                    var column = columnar.FocusedColumn;
                    if (rowHandle >= 0 && column != null)
                    {
                        var selectedValue = dataGrid1.GetCellValue(rowHandle, column);
                        Clipboard.SetText(selectedValue != null ? selectedValue.ToString() : null);
                        //데이터를 복사했기 때문에 기본 동작 취소
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ep)
            {
                GMod.ExceptionCommon(ep);
            }
        }

        /// <summary>
        /// 송장번호 텍스트박스 엔터키 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearchInvoice_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return runs the search and job logic in RefreshSheet.
            if (e.Key == Key.Return)
            {
                RefreshSheet();                //표시
            }
        }
        

        /// <summary>
        /// Trims the entry and drops everything from the first '.' onwards before searching.
        /// Example: "123456.1" becomes "123456", while text without a '.' is used whole. Marking
        /// the key handled and calling the KeyDown handler directly makes the search run here, on
        /// the tunnelling event.
        /// </summary>
        private void txtSearchInvoice_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string lsInvoice = this.txtSearchInvoice.Text.Trim();

                int nIndex = lsInvoice.IndexOf('.');

                // '.'이 없으면 전체 문자열을 사용, 있으면 앞부분만 사용
                if(nIndex != -1)    lsInvoice = lsInvoice.Substring(0, nIndex);
                
                // 수정된 문자열을 텍스트박스에 반영
                this.txtSearchInvoice.Text = lsInvoice;

                e.Handled = true; // 이벤트 처리 완료
                // 기존에 정의된 KeyDown 이벤트 핸들러 호출
                txtSearchInvoice_KeyDown(sender, e);
            }
        }

        /// <summary>
        /// Central Enter handler for txtSearchInvoice. A command barcode runs its action and stops
        /// here. Otherwise, when a job is open, an empty stored invoice stops it, the same number
        /// completes it (asking whether to force completion if lines are missing), and any other
        /// number is rejected. When no job is open, the entry is looked up and, if it has
        /// uninspected lines, a new job opens with recording.
        /// </summary>
        private void RefreshSheet()
        {
            bool sts = false;

            // 바코드관련 문자인지 확인            
            if (this.txtSearchInvoice.Text.ToString() != "")
            {
                // Command barcodes are accepted in the invoice box too, and the box is cleared
                // after the action runs.
                if( SystemBacode(this.txtSearchInvoice.Text.ToString()) == true )
                {
                    this.txtSearchInvoice.Text = "";
                    return;
                }
            }
            
            // A paused recording is resumed first (FilmStop_Main toggles the pause back off)
            // before the entry is handled.
            if (m_bVideoYn == true)
            {
                // 정지x , 중단보류상태 영상 녹화중인 상태라면
                if (m_bVideoProgressYn == true && m_bFilmStopYn == true)
                {
                    FilmStop_Main();
                }
            }

            // "Job open" means recording when a camera is present, and m_bCheckProgressYn when
            // there is none.
            if ( m_bVideoYn ) 
            { 
                sts = m_bVideoProgressYn;
            }
            else
            {
                sts = m_bCheckProgressYn;
            }            

            if (sts == true)
            {
                // 영상 촬영 및 검수화면의 상태인 경우
                if (m_Invoiceno == "")
                {
                    // Ends the job without saving anything.
                    StopRecording();        //작업중지
                }
                else
                {
                    // Rescanning the invoice that opened the job is the completion gesture.
                    if (m_Invoiceno == this.txtSearchInvoice.Text.ToString())
                    {
                        // 자료검수가 완료되었는지도 체크한다.

                        if (CheckSale() == false)
                        {
                            //한곳이라도 미 입력되어 있음.
                            if (MjLib.MsgBox.ShowYesNo("아직 검수가 되지 않는 상품이 있습니다.\n강제로 [검수완료] 처리 하시겠습니까?", "검수처리") == MessageBoxResult.No)
                            {
                                // Declining the forced completion keeps the job open and
                                // recording.
                                this.txtSearchInvoice.Text = "";
                                return;
                            }
                        }


                        // ProcUpdateSale must run before StopRecording. It reads m_dtTable's first
                        // row and m_OutPutFileName, and StopRecording clears both through
                        // RecordingHit and Base_Initalization.
                        ProcUpdateSale();
                        StopRecording();        //촬영중지 or //작업중지
                    }
                    else
                    {
                        // The job stays open and recording after a mismatched number.
                        Console.Beep(2000, 1000);
                        SpeakAsync_New("송장번호를잘못입력하였습니다");
                        MessageBox.Show("송장번호를 잘못 입력하였습니다.", "확인");
                        this.txtSearchInvoice.Text = "";

                        //검수대상송장번호검색
                        this.txtSearchInvoice.Focus();
                    }
                }
            }
            else
            {
                // 아닌 경우는 송장번호를 검색한다.
                var sql = string.Empty;
                // nItemEmptyWindow means no job can open (nothing was found, or the invoice is
                // already inspected); nRowEmptyWindow means nothing was found at all.
                bool nItemEmptyWindow = false;
                bool nRowEmptyWindow = false;

                m_bInspectionYn = false;

                //송장번호 삭제
                if (this.txtSearchInvoice.Text.ToString() == "")
                {
                    // An empty entry clears the grid and leads to the reset below without the
                    // not-found prompt.
                    m_dtTable = null;
                }
                else
                {
                    m_bDealNumUseYn = false;
                    // With AddonBramezaYn only the addon query is tried; there is no deal-number
                    // fallback.
                    if (GVar.ConfigDB.AddonBramezaYn == true )
                    {
                        sql = GetSqlMain_Brameza();
                        
                        // 테이블 할당 이전에 DataTable을 해제.                    
                        if (m_dtTable != null) m_dtTable.Dispose();

                        m_dtTable = GVar.Db.GetDataTable(sql, true, false);
                    }
                    else
                    {
                        sql = GetSqlMain();
                        // 테이블 할당 이전에 DataTable을 해제.                    
                        if (m_dtTable != null) m_dtTable.Dispose();
                        
                        m_dtTable = GVar.Db.GetDataTable(sql, true, false);
                        // In mode 1, an entry that matches no invoice number is tried as a
                        // sale_m.dealnum. If that returns lines, m_bDealNumUseYn switches all
                        // later SQL for this job to the deal number.
                        if (m_iBasePackingData == 1)
                        {
                            if (m_dtTable.Rows.Count == 0)
                            {
                                sql = GetSqlMain_DealNum();
                                // 테이블 할당 이전에 DataTable을 해제.                    
                                if (m_dtTable != null) m_dtTable.Dispose();

                                m_dtTable = GVar.Db.GetDataTable(sql, true, false);
                                
                                // Example: a deal number entered instead of an invoice number
                                // returns no rows from the first query and its order lines from
                                // the second.
                                if (m_dtTable.Rows.Count > 0) m_bDealNumUseYn = true;
                            }
                        }
                    }
                }

                

                //자료가 있으면 PrimaryKey 만듦.
                if (m_dtTable != null)
                {
                    // With set components, several rows share the same midx and seq, one per
                    // component, so child_seq is needed to make the key unique.
                    if (m_bIsProdSetChildShow == true)
                    {
                        GVar.Db.CreateTablePrimaryKey(m_dtTable, new string[] { "midx", "seq", "child_seq" });
                    }
                    else
                    {
                        // Without components, midx and seq identify a line; in mode 0, seq is the
                        // generated row number.
                        GVar.Db.CreateTablePrimaryKey(m_dtTable, new string[] { "midx", "seq" });
                    }
                }

                // Binding a null table empties the grid.
                this.dataGrid1.ItemsSource = m_dtTable;


                // 송장번호 삭제 또는 조회 결과 없음
                if (m_dtTable == null)
                {
                    // 송장번호를 삭제 했을 경우와 아직 조회 조건 설정전
                    nRowEmptyWindow = true;
                    nItemEmptyWindow = true;
                }
                else
                {
                    if (m_dtTable.Rows.Count == 0)
                    {
                        //조회시 건수가 없을 경우
                        nRowEmptyWindow = true;
                        nItemEmptyWindow = true;
                    }
                }


                //입력바코드
                if (nItemEmptyWindow == false)
                {
                    // LoadInvoiceData fills the header labels and returns true when the invoice is
                    // already inspected, which keeps a new job from opening while the lines stay
                    // visible.
                    nItemEmptyWindow = LoadInvoiceData();       //송장번호체크
                }


                // When nothing was found the screen is reset. When the invoice was already
                // inspected, the grid and header stay so that the video can be viewed or the
                // completion cancelled.
                if (nItemEmptyWindow == true)
                {
                    //기본정보 삭제
                    if (nRowEmptyWindow == true)
                    {
                        if (this.txtSearchInvoice.Text.ToString() != "")
                        {
                            // The not-found prompt plays only when something was actually entered.
                            SpeakAsync_New("검색한송장번호는없는자료입니다");
                            MessageBox.Show("검색한 송장번호는 없는 자료입니다.", "확인");
                        }

                        // Resets flags, grid and labels; an already inspected invoice skips this
                        // reset.
                        Base_Initalization();
                    }

                    this.txtSearchInvoice.Text = "";
                    this.txtSearchInvoice.Focus();
                }
                else
                {
                    // From here the job is open. The number is kept for the completion check,
                    // focus moves to the product box, and RefreshSheetAfter starts recording or
                    // sets the no-camera flag.
                    m_Invoiceno = this.txtSearchInvoice.Text.ToString();
                    this.txtSearchInvoice.Text = "";
                    // Focus moves to the product box so the scanner's next read goes to
                    // txtSearchProd_KeyDown.
                    this.txtSearchProd.Focus();

                    RefreshSheetAfter();

                    // 상태 촬영 시작 (packing_sts = 0)
                    UpdatePackingState(0);

                    // 스캔 시작 사운드
                    SpeakAsync_New("스캔을시작합니다");

                    // 송장번호, 상품명 표시
                    PrintViewScan("송장번호 : " + m_Invoiceno);
                }
            }
        }

        /// <summary>
        /// Builds the load query for m_iBasePackingData 0 (box-space orders) or 1 (per-line sale_d
        /// orders), keyed on the invoice number in txtSearchInvoice. In both modes, qtycheck and
        /// colorcheck start at 0 for uninspected lines and at the full quantity and 1 for inspected
        /// ones, and non_qty equals qty. With m_bIsProdSetChildShow, set products are replaced by
        /// their components through a UNION ALL.
        /// </summary>
        private string GetSqlMain()
        {
            string lsSql = string.Empty;            
            // The entered text passes through GMod.CnvSQLData before it is embedded in the quoted
            // literals below.
            string lsInvoice = GMod.CnvSQLData(this.txtSearchInvoice.Text.ToString());

            if (m_iBasePackingData == 0)
            {
                // In mode 0, box-space detail lines are summed per product code, so there is no
                // stored line number. seq is generated with the session variable @RNUM, which the
                // cross-joined "(select @RNUM:= 0)" resets to 0 on each run.
                lsSql = "SELECT";
                if ( m_bIsProdSetChildShow == true )
                {
                    // With set components, the whole UNION is wrapped in an outer SELECT so that a
                    // single @RNUM numbering covers the rows of both halves.
                    lsSql += " a.dealdate, a.midx, @RNUM:=@RNUM + 1 AS seq, a.comp_name, a.comp_alias, a.ccode, a.ccode2, a.ccode1, a.ocode";
                    lsSql += ", a.invoiceno_det_moto, a.inspection_type, a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address";

                    lsSql += ", a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name, a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode";
                    lsSql += ", a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename, a.invoiceno_det_moto_view, a.pakingbox_code, a.qty, a.box_qty";
                    lsSql += ", a.pce_qty, a.pcode, a.pcode1, a.pcode2, a.pce_bcode1, a.unit, a.pnorm, a.pname, a.box_name, a.non_qty, a.qtycheck, a.colorcheck";
                    lsSql += ", a.remarks, a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time, a.child_seq";
                    lsSql += " FROM (";
                    lsSql += " SELECT";
                    lsSql += " a.dealdate, a.midx, a.comp_name, a.comp_alias,";
                }
                else
                {
                    // Without components, the numbered SELECT reads directly from the aggregated
                    // subquery.
                    lsSql += " a.dealdate, a.midx, @RNUM:=@RNUM + 1 as seq, a.comp_name, a.comp_alias,";
                }             

                lsSql += " a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                lsSql += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address,";

                lsSql += " a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                lsSql += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode,";
                lsSql += " a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename,";
                lsSql += " a.invoiceno_det_moto_view, a.pakingbox_code, a.qty,";
                // Splits the total into boxes and loose pieces by the product's pack quantity.
                // Example: qty 25 with packqty 12 gives box_qty 2 and pce_qty 1.
                lsSql += " a.qty DIV p.packqty as box_qty, MOD(a.qty, p.packqty) as pce_qty,";
                lsSql += " p.code AS pcode, p.code1 AS pcode1, p.code2 AS pcode2, p.pce_bcode1, p.unit, p.norm AS pnorm, ";

                if (GVar.ConfigDB.AddonHmh563Yn == true)
                {
                    // With AddonHmh563Yn, product code 1 shows the name typed on the sale line
                    // instead of the catalogue name.
                    lsSql += "CASE WHEN p.code = 1 THEN a.pname ELSE p.name END AS pname,";
                }
                else
                {
                    lsSql += "p.name AS pname,";
                }

                // When the LEFT JOIN finds no packing box, a fixed default name is shown.
                lsSql += " IFNULL(c.box_name, '경동택배') AS box_name, a.qty AS non_qty,";
                // Example: inspection_type 0 with qty 4 gives qtycheck 0 and colorcheck 0. Any
                // other inspection_type gives qtycheck 4 and colorcheck 1, so an inspected invoice
                // shows as fully scanned.
                lsSql += " CASE WHEN a.inspection_type = 0 THEN 0 ELSE a.qty END AS qtycheck,";
                lsSql += " CASE WHEN a.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
                lsSql += " , a.remarks";
                lsSql += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";                
                if (m_bIsProdSetChildShow == true)
                {
                    // Plain rows get child_seq 1 so that both halves of the UNION have the same
                    // columns and the three-column key can be built.
                    lsSql += ", 1 AS child_seq";
                }

                lsSql += " FROM";
                lsSql += " (";
                lsSql += " SELECT";
                lsSql += " a.dealdate, a.midx, a.comp_name, a.comp_alias,";
                lsSql += " a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                lsSql += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address,";
                lsSql += " a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                lsSql += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode,";
                lsSql += " a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename,";
                // Example: two detail lines for the same product with qty 2 and 3 become one row
                // with qty 5.
                lsSql += " a.invoiceno_det_moto_view,  a.pakingbox_code, b.pcode, SUM(b.qty) AS qty";
                lsSql += " , a.remarks";
                lsSql += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";                
                if (GVar.ConfigDB.AddonHmh563Yn == true)
                {
                    // The sale line name is also grouped on, so code-1 lines with different names
                    // stay separate rows.
                    lsSql += ", sd.pname";
                }

                lsSql += " FROM";
                lsSql += " (";
                lsSql += " SELECT";
                lsSql += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate";
                lsSql += " , h.midx, c.comp_name, c.comp_alias, m.ccode";
                lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
                lsSql += " , m.ocode, h.invoiceno_det_moto, h.inspection_type";
                lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                lsSql += " , h.consignee_name AS d_consignee_name, h.consignee_telno AS d_telno, h.consignee_hpno AS d_hpno";
                lsSql += " , CONCAT(h.consignee_zipcode, ' ', h.consignee_addr_m, ' ', h.consignee_addr_d) AS d_consignee_address";
                lsSql += " , h.consignee_zipcode AS d_zipcode, h.consignee_addr_m AS d_addr_m, h.consignee_addr_d AS d_addr_d, h.transport_msg AS d_transport_msg";
                lsSql += " , IFNULL(f.filename, '') AS filename";
                // The view column appends the stored video file name in brackets when one exists.
                // Example: invoice "A1" with file "x.mp4" shows "A1[x.mp4]".
                lsSql += " , CASE WHEN IFNULL(f.filename, '') = '' THEN h.invoiceno_det_moto";
                lsSql += " ELSE CONCAT(h.invoiceno_det_moto, '[', IFNULL(f.filename, ''), ']') END AS invoiceno_det_moto_view";
                lsSql += " , h.pakingbox_code";
                lsSql += " , m.remarks";
                lsSql += " , h.data_ex, h.data_ex_stime, h.data_ex_etime, h.data_cancel, h.data_cancel_time, h.data_ex_up, h.data_ex_up_time";
                lsSql += " FROM sale_m AS m";
                lsSql += " INNER JOIN customers AS c ON m.ccode = c.code";
                lsSql += " INNER JOIN zalletra_box_space_sale_m AS h ON m.midx = h.midx_sale";
                // The join condition repeats the invoice filter, so only packing-file rows of this
                // invoice can match.
                lsSql += " LEFT JOIN sale_packing_file AS f ON (h.invoiceno_det_moto = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
                lsSql += " WHERE";
                lsSql += " h.invoiceno_det_moto = '" + lsInvoice + "'";
                lsSql += " ) AS a";
                lsSql += " INNER JOIN zalletra_box_space_sale_d AS b ON a.midx = b.midx";                
                if (GVar.ConfigDB.AddonHmh563Yn == true)
                {
                    // sale_d is joined only to fetch the line name used for code 1.
                    lsSql += " INNER JOIN sale_d AS sd ON b.midx_sale = sd.midx AND b.seq_sale = sd.seq";
                }

                lsSql += " GROUP BY";
                lsSql += " a.dealdate, a.midx, a.comp_name, a.comp_alias, a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                lsSql += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address, a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                lsSql += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode, a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename,";
                lsSql += " a.invoiceno_det_moto_view, a.pakingbox_code, b.pcode";
                lsSql += " , a.remarks";
                lsSql += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";
                if (GVar.ConfigDB.AddonHmh563Yn == true)
                {
                    lsSql += ", sd.pname";
                }

                lsSql += " ) AS a";
                // The INNER JOIN drops detail rows whose product code is not in product_m.
                lsSql += " INNER JOIN product_m AS p ON a.pcode = p.code";
                lsSql += " LEFT JOIN zalletra_pakingboxlist AS c ON a.pakingbox_code = c.code";

                if ( m_bIsProdSetChildShow == true )
                {
                    // Non-set products stay in the first half. Set products are taken by the
                    // second half, which repeats the same inner aggregation and multiplies by the
                    // component quantities.
                    lsSql += " WHERE p.set_yn <> 1";
                    lsSql += " UNION ALL";

                    lsSql += " SELECT";
                    lsSql += " a.dealdate, a.midx, a.comp_name, a.comp_alias,";
                    lsSql += " a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                    lsSql += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address,";
                    lsSql += " a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                    lsSql += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode,";
                    lsSql += " a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename,";
                    // Component quantity is the order quantity times child_qty, rounded. Example:
                    // 3 sets with child_qty 2 give 6, and box_qty and pce_qty are then split using
                    // the component's own packqty.
                    lsSql += " a.invoiceno_det_moto_view, a.pakingbox_code, ROUND(a.qty * ps.child_qty) AS qty,";
                    lsSql += " ROUND(a.qty * ps.child_qty) DIV psp.packqty as box_qty, MOD(ROUND(a.qty * ps.child_qty), psp.packqty) as pce_qty,";
                    lsSql += " psp.code AS pcode, psp.code1 AS pcode1, psp.code2 AS pcode2, psp.pce_bcode1, psp.unit, psp.norm AS pnorm, ";
                    lsSql += " psp.name AS pname, IFNULL(c.box_name, '경동택배') AS box_name, ROUND(a.qty * ps.child_qty) AS non_qty,";
                    lsSql += " CASE WHEN a.inspection_type = 0 THEN 0 ELSE ROUND(a.qty * ps.child_qty) END AS qtycheck,";
                    lsSql += " CASE WHEN a.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
                    lsSql += " , a.remarks";
                    lsSql += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";
                    lsSql += ", ps.child_seq";
                    lsSql += " FROM";
                    lsSql += " (";
                    lsSql += " SELECT";
                    lsSql += " a.dealdate, a.midx, a.comp_name, a.comp_alias,";
                    lsSql += " a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                    lsSql += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address,";
                    lsSql += " a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                    lsSql += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode,";
                    lsSql += " a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename,";
                    lsSql += " a.invoiceno_det_moto_view,  a.pakingbox_code, b.pcode, SUM(b.qty) AS qty";
                    lsSql += " , a.remarks";
                    lsSql += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";
                    lsSql += " FROM";
                    lsSql += " (";
                    lsSql += " SELECT";
                    lsSql += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate";
                    lsSql += " , h.midx, c.comp_name, c.comp_alias, m.ccode";
                    lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
                    lsSql += " , m.ocode, h.invoiceno_det_moto, h.inspection_type";
                    lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                    lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                    lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                    lsSql += " , h.consignee_name AS d_consignee_name, h.consignee_telno AS d_telno, h.consignee_hpno AS d_hpno";
                    lsSql += " , CONCAT(h.consignee_zipcode, ' ', h.consignee_addr_m, ' ', h.consignee_addr_d) AS d_consignee_address";
                    lsSql += " , h.consignee_zipcode AS d_zipcode, h.consignee_addr_m AS d_addr_m, h.consignee_addr_d AS d_addr_d, h.transport_msg AS d_transport_msg";
                    lsSql += " , IFNULL(f.filename, '') AS filename";
                    lsSql += " , CASE WHEN IFNULL(f.filename, '') = '' THEN h.invoiceno_det_moto";
                    lsSql += " ELSE CONCAT(h.invoiceno_det_moto, '[', IFNULL(f.filename, ''), ']') END AS invoiceno_det_moto_view";
                    lsSql += " , h.pakingbox_code";
                    lsSql += " , m.remarks";
                    lsSql += " , h.data_ex, h.data_ex_stime, h.data_ex_etime, h.data_cancel, h.data_cancel_time, h.data_ex_up, h.data_ex_up_time";
                    lsSql += " FROM sale_m AS m";
                    lsSql += " INNER JOIN customers AS c ON m.ccode = c.code";
                    lsSql += " INNER JOIN zalletra_box_space_sale_m AS h ON m.midx = h.midx_sale";
                    lsSql += " LEFT JOIN sale_packing_file AS f ON (h.invoiceno_det_moto = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
                    lsSql += " WHERE";
                    lsSql += " h.invoiceno_det_moto = '" + lsInvoice + "'";
                    lsSql += " ) AS a";
                    lsSql += " INNER JOIN zalletra_box_space_sale_d AS b ON a.midx = b.midx";
                    lsSql += " GROUP BY";
                    lsSql += " a.dealdate, a.midx, a.comp_name, a.comp_alias, a.ccode, a.ccode2, a.ccode1, a.ocode, a.invoiceno_det_moto, a.inspection_type,";
                    lsSql += " a.c_consignee_name, a.c_telno, a.c_hpno, a.c_consignee_address, a.c_zipcode, a.c_addr_m, a.c_addr_d, a.d_consignee_name,";
                    lsSql += " a.d_telno, a.d_hpno, a.d_consignee_address, a.d_zipcode, a.d_addr_m, a.d_addr_d, a.d_transport_msg, a.filename,";
                    lsSql += " a.invoiceno_det_moto_view, a.pakingbox_code, b.pcode";
                    lsSql += " , a.remarks";
                    lsSql += " , a.data_ex, a.data_ex_stime, a.data_ex_etime, a.data_cancel, a.data_cancel_time, a.data_ex_up, a.data_ex_up_time";
                    lsSql += " ) AS a";
                    lsSql += " INNER JOIN product_m AS p ON a.pcode = p.code";
                    // One output row per product_set entry of the parent, with the component's
                    // data taken from the second product_m alias.
                    lsSql += " INNER JOIN product_set AS ps ON ps.parent_pcode = p.code";
                    lsSql += " INNER JOIN product_m AS psp ON ps.child_pcode = psp.code";
                    lsSql += " LEFT JOIN zalletra_pakingboxlist AS c ON a.pakingbox_code = c.code";
                    lsSql += " WHERE p.set_yn = 1";
                    lsSql += " ) AS a";
                }

                // Cross-joining this one-row derived table sets @RNUM to 0 before the rows are
                // numbered.
                lsSql += " , (select @RNUM:= 0) AS rnum";
                if ( m_bIsProdSetChildShow == true )
                {
                    // After the UNION, the outer query is ordered by the output column name.
                    lsSql += " ORDER BY midx";
                }
                else
                {
                    lsSql += " ORDER BY a.midx";
                }
            }
            else
            {
                //건별발주서                                                     
                lsSql = "SELECT";
                // Mode 1 reads sale_m and sale_d directly: each sale_d line carrying the invoice
                // number becomes a row, and seq is the stored line number.
                lsSql += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
                lsSql += " , c.comp_name, c.comp_alias";
                lsSql += " , d.pname, d.pnorm, m.ccode";
                lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
                lsSql += " , d.qty, d.box_qty, d.pce_qty, d.bowl_qty";
                lsSql += " , d.price";
                lsSql += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
                // Here inspection_type is stored per line, so lines of one invoice can differ.
                lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE d.qty END AS qtycheck";
                lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
                lsSql += " , m.ocode, p.code AS pcode";
                lsSql += " , p.code1 AS pcode1, p.code2 AS pcode2";
                lsSql += " , p.pce_bcode1";
                lsSql += " , d.data_created, d.data_creator";
                lsSql += " , d.data_updated, d.data_updater";
                lsSql += " , p.unit";
                lsSql += " , d.invoiceno_det_moto, d.qty AS non_qty";
                lsSql += " , d.inspection_type";
                lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                lsSql += " , d.consignee_name AS d_consignee_name, d.consignee_telno AS d_telno, d.consignee_hpno AS d_hpno";
                lsSql += " , CONCAT(d.consignee_zipcode, ' ', d.consignee_addr_m, ' ', d.consignee_addr_d) AS d_consignee_address";
                lsSql += " , d.consignee_zipcode AS d_zipcode, d.consignee_addr_m AS d_addr_m, d.consignee_addr_d AS d_addr_d, d.transport_msg AS d_transport_msg";
                lsSql += " , IFNULL(f.filename, '') AS filename";
                lsSql += " , m.remarks";
                lsSql += " , d.data_ex, d.data_ex_stime, d.data_ex_etime, d.data_cancel, d.data_cancel_time, d.data_ex_up, d.data_ex_up_time";                
                if (m_bIsProdSetChildShow == true)
                {
                    lsSql += ", 1 AS child_seq";
                }

                lsSql += " FROM sale_m AS m";
                lsSql += " INNER JOIN sale_d AS d ON (m.midx = d.midx)";
                lsSql += " INNER JOIN customers AS c ON (m.ccode = c.code)";
                lsSql += " INNER JOIN product_m AS p ON (d.pcode = p.code)";
                // The packing-file join matches the invoice number, so filename is the stored
                // video name for this invoice, or empty.
                lsSql += " LEFT JOIN sale_packing_file AS f ON( d.invoiceno_det_moto = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
                lsSql += " WHERE";
                lsSql += " d.invoiceno_det_moto = '" + lsInvoice + "'";
                lsSql += " AND d.pcode <> 1";

                if ( m_bIsProdSetChildShow == true )
                {
                    lsSql += " AND p.set_yn <> 1";
                    lsSql += " UNION ALL";

                    lsSql += " SELECT";
                    lsSql += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
                    lsSql += " , c.comp_name, c.comp_alias";
                    lsSql += " , psp.name AS pname, psp.norm AS pnorm, m.ccode";
                    lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
                    // Component rows take qty = ROUND(d.qty * child_qty) and scale box_qty,
                    // pce_qty and bowl_qty by that result.
                    lsSql += " , ROUND(d.qty * ps.child_qty) AS qty,  d.box_qty * ROUND(d.qty * ps.child_qty) AS box_qty, d.pce_qty * ROUND(d.qty * ps.child_qty) AS pce_qty, d.bowl_qty * ROUND(d.qty * ps.child_qty) AS bowl_qty";
                    lsSql += " , d.price";
                    lsSql += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
                    lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE ROUND(d.qty * ps.child_qty) END AS qtycheck";
                    lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
                    lsSql += " , m.ocode, psp.code AS pcode";
                    lsSql += " , psp.code1 AS pcode1, psp.code2 AS pcode2";
                    lsSql += " , psp.pce_bcode1";
                    lsSql += " , d.data_created, d.data_creator";
                    lsSql += " , d.data_updated, d.data_updater";
                    lsSql += " , p.unit";
                    lsSql += " , d.invoiceno_det_moto, ROUND(d.qty * ps.child_qty) AS non_qty";
                    lsSql += " , d.inspection_type";
                    lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                    lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                    lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                    lsSql += " , d.consignee_name AS d_consignee_name, d.consignee_telno AS d_telno, d.consignee_hpno AS d_hpno";
                    lsSql += " , CONCAT(d.consignee_zipcode, ' ', d.consignee_addr_m, ' ', d.consignee_addr_d) AS d_consignee_address";
                    lsSql += " , d.consignee_zipcode AS d_zipcode, d.consignee_addr_m AS d_addr_m, d.consignee_addr_d AS d_addr_d, d.transport_msg AS d_transport_msg";
                    lsSql += " , IFNULL(f.filename, '') AS filename";
                    lsSql += " , m.remarks";
                    lsSql += " , d.data_ex, d.data_ex_stime, d.data_ex_etime, d.data_cancel, d.data_cancel_time, d.data_ex_up, d.data_ex_up_time";
                    lsSql += ", ps.child_seq";
                    lsSql += " FROM sale_m AS m";
                    lsSql += " INNER JOIN sale_d AS d ON (m.midx = d.midx)";
                    lsSql += " INNER JOIN customers AS c ON (m.ccode = c.code)";
                    lsSql += " INNER JOIN product_m AS p ON (d.pcode = p.code)";
                    lsSql += " INNER JOIN product_set AS ps ON (p.code = ps.parent_pcode)";
                    lsSql += " INNER JOIN product_m AS psp ON (ps.child_pcode = psp.code)";
                    lsSql += " LEFT JOIN sale_packing_file AS f ON( d.invoiceno_det_moto = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
                    lsSql += " WHERE";
                    lsSql += " d.invoiceno_det_moto = '" + lsInvoice + "'";
                    lsSql += " AND d.pcode <> 1";
                    lsSql += " AND p.set_yn = 1";
                }

                if ( m_bIsProdSetChildShow == true )
                {
                    // The ORDER BY uses output column names because it applies to the whole UNION,
                    // and the components of one line follow their line in child_seq order.
                    lsSql += " ORDER BY midx, seq, child_seq";
                }
                else
                {
                    lsSql += " ORDER BY m.midx, d.seq";
                }
            }

            return lsSql;
        }


        /// <summary>        
        /// 웹매출건 패킹 불러오기 SQL
        /// </summary>
        /// <returns></returns>
        private string GetSqlMain_Brameza()
        {
            // Load query used when AddonBramezaYn is on. It reads brameza_sale_invoiceno_m and _d
            // and takes inspection_type, the consignee and the timestamps from the header table,
            // so all lines of an invoice share one inspection state. Unlike the other builders, it
            // selects no data_ex or data_cancel columns.
            string lsSql = string.Empty;
            string lsInvoice = GMod.CnvSQLData(this.txtSearchInvoice.Text.ToString());
            
            lsSql = "SELECT";
            lsSql += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
            lsSql += " , c.comp_name, c.comp_alias";
            lsSql += " , d.pname, d.pnorm, m.ccode";
            lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
            lsSql += " , d.qty, d.box_qty, d.pce_qty, d.bowl_qty";
            lsSql += " , d.price";
            lsSql += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
            // Because inspection_type comes from the header, either every line starts at zero or
            // every line starts complete.
            lsSql += " , CASE WHEN m.inspection_type = 0 THEN 0 ELSE d.qty END AS qtycheck";
            lsSql += " , CASE WHEN m.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
            lsSql += " , m.ocode, p.code AS pcode";
            lsSql += " , p.code1 AS pcode1, p.code2 AS pcode2";
            lsSql += " , p.pce_bcode1";
            lsSql += " , m.data_created, m.data_creator";
            lsSql += " , m.data_updated, m.data_updater";
            lsSql += " , p.unit";
            lsSql += " , m.invoiceno_det_moto, d.qty AS non_qty";
            lsSql += " , m.inspection_type";
            lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
            lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
            lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
            lsSql += " , m.consignee_name AS d_consignee_name, m.consignee_telno AS d_telno, m.consignee_hpno AS d_hpno";
            lsSql += " , CONCAT(m.consignee_zipcode, ' ', m.consignee_addr_m, ' ', m.consignee_addr_d) AS d_consignee_address";
            lsSql += " , m.consignee_zipcode AS d_zipcode, m.consignee_addr_m AS d_addr_m, m.consignee_addr_d AS d_addr_d, m.transport_msg AS d_transport_msg";
            lsSql += " , IFNULL(f.filename, '') AS filename";
            lsSql += " , m.remarks";
            if (m_bIsProdSetChildShow == true )
            {
                lsSql += ", 1 AS child_seq";
            }

            lsSql += " FROM brameza_sale_invoiceno_m AS m";
            lsSql += " INNER JOIN brameza_sale_invoiceno_d AS d ON(m.midx = d.midx)";
            lsSql += " INNER JOIN customers AS c ON(m.ccode = c.code)";
            lsSql += " INNER JOIN product_m AS p ON(d.pcode = p.code)";
            lsSql += " LEFT JOIN sale_packing_file AS f ON(m.invoiceno_det_moto = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
            lsSql += " WHERE";
            lsSql += " m.invoiceno_det_moto = '" + lsInvoice + "'";
            lsSql += " AND d.pcode <> 1";

            if ( m_bIsProdSetChildShow == true)
            {
                lsSql += " AND p.set_yn <> 1";
                lsSql += " UNION ALL";

                lsSql += " SELECT";
                lsSql += " DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
                lsSql += " , c.comp_name, c.comp_alias";
                lsSql += " , psp.name AS pname, psp.norm AS pnorm, m.ccode";
                lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
                lsSql += " , ROUND(d.qty * ps.child_qty) AS qty, d.box_qty * ROUND(d.qty * ps.child_qty) AS box_qty, d.pce_qty * ROUND(d.qty * ps.child_qty) AS pce_qty, d.bowl_qty * ROUND(d.qty * ps.child_qty) AS bowl_qty";
                lsSql += " , d.price";
                lsSql += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
                lsSql += " , CASE WHEN m.inspection_type = 0 THEN 0 ELSE ROUND(d.qty * ps.child_qty) END AS qtycheck";
                lsSql += " , CASE WHEN m.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
                lsSql += " , m.ocode, psp.code AS pcode";
                lsSql += " , psp.code1 AS pcode1, psp.code2 AS pcode2";
                lsSql += " , psp.pce_bcode1";
                lsSql += " , m.data_created, m.data_creator";
                lsSql += " , m.data_updated, m.data_updater";
                lsSql += " , psp.unit";
                lsSql += " , m.invoiceno_det_moto, ROUND(d.qty * ps.child_qty) AS non_qty";
                lsSql += " , m.inspection_type";
                lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                lsSql += " , m.consignee_name AS d_consignee_name, m.consignee_telno AS d_telno, m.consignee_hpno AS d_hpno";
                lsSql += " , CONCAT(m.consignee_zipcode, ' ', m.consignee_addr_m, ' ', m.consignee_addr_d) AS d_consignee_address";
                lsSql += " , m.consignee_zipcode AS d_zipcode, m.consignee_addr_m AS d_addr_m, m.consignee_addr_d AS d_addr_d, m.transport_msg AS d_transport_msg";
                lsSql += " , IFNULL(f.filename, '') AS filename";
                lsSql += " , m.remarks";
                lsSql += " , ps.child_seq";
                lsSql += " FROM brameza_sale_invoiceno_m AS m";
                lsSql += " INNER JOIN brameza_sale_invoiceno_d AS d ON(m.midx = d.midx)";
                lsSql += " INNER JOIN customers AS c ON(m.ccode = c.code)";
                lsSql += " INNER JOIN product_m AS p ON(d.pcode = p.code)";
                lsSql += " INNER JOIN product_set AS ps ON (p.code = ps.parent_pcode)";
                lsSql += " INNER JOIN product_m AS psp ON (ps.child_pcode = psp.code)";
                lsSql += " LEFT JOIN sale_packing_file AS f ON(m.invoiceno_det_moto = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
                lsSql += " WHERE";
                lsSql += " m.invoiceno_det_moto = '" + lsInvoice + "'";
                lsSql += " AND d.pcode <> 1";
                lsSql += " AND p.set_yn = 1";
            }

            if ( m_bIsProdSetChildShow == true)
            {
                lsSql += " ORDER BY midx, seq, child_seq";
            }
            else
            {
                lsSql += " ORDER BY m.midx, d.seq";
            }

            return lsSql;
        }

        /// <summary>
        /// 건별발주 패킹 불러오기
        /// </summary>
        /// <returns></returns>
        private string GetSqlMain_DealNum()
        {
            // Fallback for mode 1 when the entered text matched no invoice number. It is the same
            // line query keyed on m.dealnum, with dealnum selected as the first column so later
            // code can read the key from the first row.
            string lsSql = string.Empty;
            string lsInvoice = GMod.CnvSQLData(this.txtSearchInvoice.Text.ToString());

            lsSql = "SELECT";
            lsSql += " m.dealnum, DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
            lsSql += " , c.comp_name, c.comp_alias";
            lsSql += " , d.pname, d.pnorm, m.ccode";
            lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
            lsSql += " , d.qty, d.box_qty, d.pce_qty, d.bowl_qty";
            lsSql += " , d.price";
            lsSql += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
            lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE d.qty END AS qtycheck";
            lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
            lsSql += " , m.ocode, p.code AS pcode";
            lsSql += " , p.code1 AS pcode1, p.code2 AS pcode2";
            lsSql += " , p.pce_bcode1";
            lsSql += " , d.data_created, d.data_creator";
            lsSql += " , d.data_updated, d.data_updater";
            lsSql += " , p.unit";
            lsSql += " , d.invoiceno_det_moto, d.qty AS non_qty";
            lsSql += " , d.inspection_type";
            lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
            lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
            lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
            lsSql += " , d.consignee_name AS d_consignee_name, d.consignee_telno AS d_telno, d.consignee_hpno AS d_hpno";
            lsSql += " , CONCAT(d.consignee_zipcode, ' ', d.consignee_addr_m, ' ', d.consignee_addr_d) AS d_consignee_address";
            lsSql += " , d.consignee_zipcode AS d_zipcode, d.consignee_addr_m AS d_addr_m, d.consignee_addr_d AS d_addr_d, d.transport_msg AS d_transport_msg";
            lsSql += " , IFNULL(f.filename, '') AS filename";
            lsSql += " , m.remarks";
            lsSql += " , d.data_ex, d.data_ex_stime, d.data_ex_etime, d.data_cancel, d.data_cancel_time, d.data_ex_up, d.data_ex_up_time";
            if (m_bIsProdSetChildShow == true)
            {
                lsSql += ", 1 AS child_seq";
            }

            lsSql += " FROM sale_m AS m";
            lsSql += " INNER JOIN sale_d AS d ON (m.midx = d.midx)";
            lsSql += " INNER JOIN customers AS c ON (m.ccode = c.code)";
            lsSql += " INNER JOIN product_m AS p ON (d.pcode = p.code)";
            // The packing-file join matches on the deal number, since ProcUpdateSale stores the
            // deal number as invc_no in this mode.
            lsSql += " LEFT JOIN sale_packing_file AS f ON ( m.dealnum = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
            lsSql += " WHERE";
            lsSql += " m.dealnum = '" + lsInvoice + "'";
            lsSql += " AND d.pcode <> 1";


            if ( m_bIsProdSetChildShow == true)
            {
                lsSql += " AND p.set_yn <> 1";
                lsSql += " UNION ALL";

                lsSql += " SELECT";
                lsSql += " m.dealnum, DATE_FORMAT(m.dealdate, '%Y-%m-%d') AS dealdate, m.midx, d.seq";
                lsSql += " , c.comp_name, c.comp_alias";
                lsSql += " , psp.name AS pname, psp.norm AS pnorm, m.ccode";
                lsSql += " , c.code2 AS ccode2, c.code1 AS ccode1";
                lsSql += " , ROUND(d.qty * ps.child_qty) AS qty,  d.box_qty * ROUND(d.qty * ps.child_qty) AS box_qty, d.pce_qty * ROUND(d.qty * ps.child_qty) AS pce_qty, d.bowl_qty * ROUND(d.qty * ps.child_qty) AS bowl_qty";
                lsSql += " , d.price";
                lsSql += " , d.sup_amt, d.vat, d.dc, d.tot_amt";
                lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE ROUND(d.qty * ps.child_qty) END AS qtycheck";
                lsSql += " , CASE WHEN d.inspection_type = 0 THEN 0 ELSE 1 END AS colorcheck";
                lsSql += " , m.ocode, psp.code AS pcode";
                lsSql += " , psp.code1 AS pcode1, psp.code2 AS pcode2";
                lsSql += " , psp.pce_bcode1";
                lsSql += " , d.data_created, d.data_creator";
                lsSql += " , d.data_updated, d.data_updater";
                lsSql += " , psp.unit";
                lsSql += " , d.invoiceno_det_moto, ROUND(d.qty * ps.child_qty) AS non_qty";
                lsSql += " , d.inspection_type";
                lsSql += " , c.comp_name AS c_consignee_name, c.telno AS c_telno, c.hpno AS c_hpno";
                lsSql += " , CONCAT(c.zipcode, ' ', c.addr_m, ' ', c.addr_d) AS c_consignee_address";
                lsSql += " , c.zipcode AS c_zipcode, c.addr_m AS c_addr_m, c.addr_d AS c_addr_d";
                lsSql += " , d.consignee_name AS d_consignee_name, d.consignee_telno AS d_telno, d.consignee_hpno AS d_hpno";
                lsSql += " , CONCAT(d.consignee_zipcode, ' ', d.consignee_addr_m, ' ', d.consignee_addr_d) AS d_consignee_address";
                lsSql += " , d.consignee_zipcode AS d_zipcode, d.consignee_addr_m AS d_addr_m, d.consignee_addr_d AS d_addr_d, d.transport_msg AS d_transport_msg";
                lsSql += " , IFNULL(f.filename, '') AS filename";
                lsSql += " , m.remarks";
                lsSql += " , d.data_ex, d.data_ex_stime, d.data_ex_etime, d.data_cancel, d.data_cancel_time, d.data_ex_up, d.data_ex_up_time";
                lsSql += ", ps.child_seq";
                lsSql += " FROM sale_m AS m";
                lsSql += " INNER JOIN sale_d AS d ON (m.midx = d.midx)";
                lsSql += " INNER JOIN customers AS c ON (m.ccode = c.code)";
                lsSql += " INNER JOIN product_m AS p ON (d.pcode = p.code)";
                lsSql += " INNER JOIN product_set AS ps ON (p.code = ps.parent_pcode)";
                lsSql += " INNER JOIN product_m AS psp ON (ps.child_pcode = psp.code)";
                lsSql += " LEFT JOIN sale_packing_file AS f ON ( m.dealnum = f.invc_no AND f.invc_no = '" + lsInvoice + "')";
                lsSql += " WHERE";
                lsSql += " m.dealnum = '" + lsInvoice + "'";
                lsSql += " AND d.pcode <> 1";
                lsSql += " AND p.set_yn = 1";
            }


            if ( m_bIsProdSetChildShow == true)
            {
                lsSql += " ORDER BY midx, seq, child_seq";
            }
            else
            {
                lsSql += " ORDER BY m.midx, d.seq";
            }

            return lsSql;
        }

        /// <summary>
        /// 조회된 송장의 패킹정보 표시
        /// </summary>
        /// <returns>검수 진행 불가(자료없음 또는 이미 검수완료)이면 true</returns>
        private bool LoadInvoiceData()
        {
            // Fills the header labels from the first row and reports whether a job may open. It
            // returns false only when rows exist and the first row's inspection_type is 0. It
            // returns true for an already inspected invoice, and also, without changing any label,
            // for an empty table.
            bool rtn = true;
            
            if ( m_dtTable.Rows.Count > 0 )
            {
                // 조회시 기본정보 넣기
                txt_data0.Content = m_dtTable.Rows[0]["invoiceno_det_moto"].ToString();

                // Sources for the consignee labels: the order's delivery fields when a name is
                // present, otherwise the sndCustNm, sndTelNo and address columns of a cj_invoice
                // row with the same invoice number, otherwise the customer's own fields.
                if (m_dtTable.Rows[0]["d_consignee_name"].ToString() != "")         // 보내는곳 필드에 데이터가 있다면
                {
                    // The delivery consignee's name, phone number and combined address go to the
                    // three labels.
                    txt_data1.Content = m_dtTable.Rows[0]["d_consignee_name"];
                    txt_data2.Content = m_dtTable.Rows[0]["d_telno"];
                    txt_data3.Content = m_dtTable.Rows[0]["d_consignee_address"];
                    
                }
                else
                {
                    var sql = string.Empty;
                    DataTable dtTemp = null;

                    sql = "SELECT";
                    sql += " a.sndCustNm, a.sndTelNo, a.sndHandNo, a.sndZipSeq,";
                    sql += " a.sndCustAddr1, a.sndCustAddr2, a.remarks";
                    sql += " FROM cj_invoice AS a";
                    sql += " WHERE";
                    sql += " a.invc_no = '" + GMod.CnvSQLData(m_dtTable.Rows[0]["invoiceno_det_moto"].ToString()) + "'";
                    dtTemp = GVar.Db.GetDataTable(sql, true, false);
                    if (dtTemp != null && dtTemp.Rows.Count > 0)
                    {
                        txt_data1.Content = dtTemp.Rows[0]["sndCustNm"];
                        txt_data2.Content = dtTemp.Rows[0]["sndTelNo"];
                        // DBNull.ToString gives an empty string, so a missing second address line
                        // leaves only a trailing space.
                        txt_data3.Content = dtTemp.Rows[0]["sndCustAddr1"]?.ToString() + " " + dtTemp.Rows[0]["sndCustAddr2"]?.ToString();
                    }
                    else
                    {
                        //없으면 원래 데이터 넣기                                            
                        txt_data1.Content = m_dtTable.Rows[0]["c_consignee_name"];
                        txt_data2.Content = m_dtTable.Rows[0]["c_telno"];
                        txt_data3.Content = m_dtTable.Rows[0]["c_consignee_address"];                    
                    }
                }
                
                // remarks come from the sale_m row, or from the addon header table.
                txt_data4.Content = m_dtTable.Rows[0]["remarks"];



                // Only the first row decides; with the per-line query, later lines may carry a
                // different inspection_type.
                if (int.Parse(m_dtTable.Rows[0]["inspection_type"].ToString()) == 0)  //이전에 저장된 상태(검수완료인지 아닌지) 확인   0 == 미검수(신규 상태)
                {
                    m_bInspectionYn = false;
                    rtn = false;
                }
                else
                {
                    // 다른 PC를 통해 이미 검수를 완료한 상태
                    m_bInspectionYn = true;
                    // An inspected invoice enables playback of its stored video file.
                    btnViewShoot.IsEnabled = true;
                    imgPlay.Source = new BitmapImage(new System.Uri("/Images/패킹_영상보기ON_32.png", System.UriKind.Relative));
                    // The invoice cannot be scanned again until its completion is cancelled
                    // through ProcStop_Main.
                    SpeakAsync_New("이미검수완료된송장입니다");
                }
            }

            return rtn;

        }

        /// <summary>
        /// 초기 화면으로 다시 출력
        /// </summary>
        private void Base_Initalization()
        {
            // Returns the screen to the waiting state. It clears the job flags, the file name, the
            // grid, the header labels and both inputs, resets the pause and playback images, and
            // focuses the invoice box. Writers are not touched here; the capture threads finish
            // them once m_bVideoProgressYn is false, or DeleteVideoFile does.
            m_OutPutFileName = string.Empty;
            m_bVideoProgressYn = false;
            m_bCheckProgressYn = false;
            m_bFilmStopYn = false;
            m_bInspectionYn = false;
            // Resets the pause button to its not-paused image, since m_bFilmStopYn is cleared
            // above.
            imgFilm.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영종료_32.png", System.UriKind.Relative));

            this.txtSearchInvoice.Text = "";
            this.txtSearchProd.Text = "";

            // With m_dtTable cleared, the scan handler and CheckSale ignore input until the next
            // search.
            m_dtTable = null;
            this.dataGrid1.ItemsSource = null;

            // Clear data fields
            txt_data0.Content = "";
            txt_data1.Content = "";
            txt_data2.Content = "";
            txt_data3.Content = "";
            txt_data4.Content = "";

            this.txtSearchInvoice.Focus();

            // The playback button is enabled again only by LoadInvoiceData, for an inspected
            // invoice.
            btnViewShoot.IsEnabled = false;
            imgPlay.Source = new BitmapImage(new System.Uri("/Images/패킹_영상보기OFF_32.png", System.UriKind.Relative));

        }

        /// <summary>
        /// 송장 검색 후 기본 초기화 작업
        /// </summary>
        private void RefreshSheetAfter()
        {
            // 자료조회 후 영상녹화 세팅체크
            if (m_bVideoYn == false)
            {
                // Without a camera the job opens with no file; m_bCheckProgressYn marks it as open
                // for the completion and stop logic.
                m_bCheckProgressYn = true;
                return;
            }

            if (m_iFrameVideoType == 0)
            {
                StartRecording();                   // 촬영중이 아니라면 영상처리 시작
            }
            else
            {
                StartRecording_OpenCV();
            }
        }

        // 녹화 시작 (FFMPEG)
        private void StartRecording()
        {
            // Opens the FFMPEG writer for the AForge path. Width, height and rate default to
            // 1920×1080 at 30 and are replaced by the first capability the device reports; the bit
            // rate comes from the video quality setting.
            string strPath = string.Empty;
            string filename = string.Empty;

            var width = 1920;
            var height = 1080;
            int frameRate = 30;
            int videoBitRate = 5000000;
            int videoSBitRate = 3000000;
            int videoFBitRate = 1000000;

            // RefreshSheetAfter calls this only when m_bVideoYn is true, which on the AForge path
            // means _videoSource was created.
            VideoCapabilities[] videoCapabilities = _videoSource.VideoCapabilities;

            if (videoCapabilities.Length > 0)
            {
                // The first entry in the device's capability list supplies the frame size and
                // maximum rate.
                VideoCapabilities resolution = videoCapabilities[0];

                width = resolution.FrameSize.Width;
                height = resolution.FrameSize.Height;
                frameRate = resolution.MaximumFrameRate;
            }

            m_OutPutFileName = string.Empty;
            // The flag is set before RecordingHit so that the recording image and prompt are
            // shown. Frames are written only once the writer below reports IsOpen.
            m_bVideoProgressYn = true;
            RecordingHit();        //촬영시작상태

            // 폴더가 없으면 생성하기
            if (!Directory.Exists(m_OutputDirectory))
            {
                // The folder is created on the first recording.
                Directory.CreateDirectory(m_OutputDirectory);
            }

            videoWriter = new Accord.Video.FFMPEG.VideoFileWriter();
            
            // 동영상명
            strPath = m_dtTable.Rows[0]["invoiceno_det_moto"].ToString();
            // Example: invoice "A1" gives "A1_Recording_" followed by the 14-digit local time and
            // ".mp4".
            m_OutPutFileName = strPath + string.Format("_Recording_{0:yyyyMMddHHmmss}.mp4", DateTime.Now);
            filename = System.IO.Path.Combine(m_OutputDirectory, m_OutPutFileName);

            // 동영상 화질
            if (int.Parse(GVar.ConfigDB.GetValue("패킹_영상화질", "0")) == 0)
            {
                // Setting 0 opens at 30 frames per second and 5,000,000 bits per second. A value
                // other than 0, 1 or 2 leaves the writer unopened, so VideoSource_NewFrame writes
                // nothing and no file appears.
                frameRate = 30;
                videoWriter.Open(filename, width, height, frameRate, VideoCodec.MPEG4, videoBitRate);
            }
            else if (int.Parse(GVar.ConfigDB.GetValue("패킹_영상화질", "0")) == 1)
            {
                // Setting 1 keeps the device's maximum rate and uses 3,000,000 bits per second.
                videoWriter.Open(filename, width, height, frameRate, VideoCodec.MPEG4, videoSBitRate);
            }
            else if (int.Parse(GVar.ConfigDB.GetValue("패킹_영상화질", "0")) == 2)
            {
                frameRate = 15;
                videoWriter.Open(filename, width, height, 30, VideoCodec.MPEG4, videoFBitRate);
            }

        }

        /// <summary>
        /// OpenCV counterpart of StartRecording. The MP4V writer takes its size from the capture's
        /// current frame size, runs at a fixed 30 frames per second and records color frames, and
        /// the preview loop starts writing on its next frame.
        /// </summary>
        private void StartRecording_OpenCV()
        {            
            string strPath = string.Empty;
            string filename = string.Empty;
            int frameRate = 30;

            m_OutPutFileName = string.Empty;
            // Same order as in StartRecording: the flag first, then the state image and prompt.
            m_bVideoProgressYn = true;
            RecordingHit();        //촬영시작상태

            // 폴더가 없으면 생성하기
            if (!Directory.Exists(m_OutputDirectory))
            {
                Directory.CreateDirectory(m_OutputDirectory);
            }


            videoWriter = new VideoFileWriter();

            // 동영상명
            strPath = m_dtTable.Rows[0]["invoiceno_det_moto"].ToString();
            m_OutPutFileName = strPath + string.Format("_Recording_{0:yyyyMMddHHmmss}.mp4", DateTime.Now);
            filename = System.IO.Path.Combine(m_OutputDirectory, m_OutPutFileName);


            videoWriter_open = new VideoWriter(filename, FourCC.MP4V, frameRate, new OpenCvSharp.Size(capture_open.FrameWidth, capture_open.FrameHeight), true);
            
        }

        // 비디오 캡쳐 중지
        private void StopRecording()
        {
            // Only clears the flags and updates the display; the capture threads finish the
            // writers on their next frame. RecordingHit then resets the screen in both camera and
            // no-camera mode, because both flags are now false.
            m_bVideoProgressYn = false;
            m_bCheckProgressYn = false;

            RecordingHit();        //촬영중지
        }


        #region <촬영기능 , 스캔기능>
        /// <summary>
        /// 촬영 상태에 따른 화면 표시 및 안내
        /// </summary>
        private void RecordingHit()
        {
            // 영상 상태 표시
            if (m_bVideoYn == true)
            {
                // Shows the recording or waiting image with the matching prompt; the stop branch
                // also resets the screen through Base_Initalization.
                if (m_bVideoProgressYn == true)
                {
                    imgView.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영중_32.png", System.UriKind.Relative));
                    SpeakAsync_New("촬영을시작합니다");
                }
                else
                {
                    imgView.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영대기_32.png", System.UriKind.Relative));
                    SpeakAsync_New("촬영을종료합니다");
                    // Every stop resets the screen here, so callers of StopRecording need no reset
                    // of their own.
                    Base_Initalization();
                }
            }
            else
            {
                // Without a camera no image changes; the screen is reset only when the job has
                // ended.
                if (m_bCheckProgressYn == false)
                {
                    Base_Initalization();
                }
            }
        }





        /// <summary>
        /// 상품변경시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSearchProd_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter in the product box. After command-barcode and pause handling, the scanned code
            // is looked up in product_m across the piece, box and, when enabled, bowl barcode
            // columns. The first matching invoice line of a found product that has room left is
            // raised by the quantity that barcode stands for, with a voice prompt for each
            // outcome.
            if (e.Key == Key.Return)
            {
                // 바코드관련 문자인지 확인
                if (this.txtSearchProd.Text.ToString() != "")
                {
                    if (SystemBacode(this.txtSearchProd.Text.ToString()) == true)        
                    {                        
                        this.txtSearchProd.Text = "";
                        return;
                    }
                }

                if (m_bVideoYn == true)
                {
                    // 정지x , 중단보류상태 영상 녹화중인 상태라면
                    if (m_bVideoProgressYn == true && m_bFilmStopYn == true)
                    {
                        // The same resume-before-scan rule as in RefreshSheet.
                        FilmStop_Main();
                    }
                }

                var sql = string.Empty;
                var orTemp = string.Empty;

                // nBcodeType and bcodeQty describe the scanned barcode; goDel is set to 1 to end
                // the product and line loops once a count has been applied.
                int nBcodeType = 0;
                int bcodeQty = 1;                

                DataTable dtProduct = null;
                int goDel = 0;


                // Cleared before the lookup, so a failed scan leaves no product name on later
                // frames.
                m_sProdNameScan = "";

                // Validation check
                if (m_bVideoYn == true)
                {
                    // 영상 촬영 사용시
                    if (m_bVideoProgressYn == false)
                    {
                        // With a camera, scans are refused unless a recording is running; without
                        // a camera only the table checks below apply.
                        MessageBox.Show("검수할 송장번호를 검색하여 주십시오.", "확인");
                        this.txtSearchProd.Text = "";
                        return;
                    }
                }

                // 데이터 테이블이 Null인 경우 강제 차단
                if (m_dtTable == null)
                {
                    this.txtSearchProd.Text = "";
                    return;
                }

                // 데이터 테이블 Count가 0인 경우 강제 차단
                if ( m_dtTable.Rows.Count == 0 )
                {
                    this.txtSearchProd.Text = "";
                    return;
                }
                


                if (this.txtSearchProd.Text.ToString() != string.Empty)
                {
                    // 바코드로 상품명 검색
                    sql = "";
                    sql = " SELECT a.code, ";
                    sql += " a.pce_bcode1, a.pce_bcode2, a.pce_bcode3, ";
                    sql += " a.box_bcode1, a.box_bcode2, a.box_bcode3, ";
                    sql += " a.bowl_bcode1, a.bowl_bcode2, a.bowl_bcode3, ";
                    sql += " a.packqty, a.bowlpackqty, CONCAT(a.name,'',a.norm) AS pname";
                    sql += " FROM product_m AS a";
                    sql += " WHERE";
                    // "1 = 1" lets the barcode conditions be appended with a leading AND.
                    sql += " 1 = 1";

                    orTemp = "";
                    // 환경설정에서 그릇 사용이 아닌 경우 박스, 낱개 바코드만 검색
                    if (!GVar.IsBowlUse)
                    {
                        // GetBcodeType compares the product's barcodes against this same trimmed
                        // and converted text.
                        orTemp += " AND ( a.pce_bcode1 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.pce_bcode2 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.pce_bcode3 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";

                        orTemp += " OR a.box_bcode1 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.box_bcode2 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.box_bcode3 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += ")";
                    }
                    else
                    {
                        // Bowl barcodes are searched only when bowl units are enabled.
                        orTemp += " AND ( a.pce_bcode1 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.pce_bcode2 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.pce_bcode3 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";

                        orTemp += " OR a.box_bcode1 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.box_bcode2 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.box_bcode3 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";

                        orTemp += " OR a.bowl_bcode1 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.bowl_bcode2 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += " OR a.bowl_bcode3 = '" + GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim()) + "'";
                        orTemp += ")";
                    }
                     
                    sql += orTemp;



                    dtProduct = GVar.Db.GetDataTable(sql, true, false);
                    if (dtProduct == null)
                    {
                        this.txtSearchProd.Text = "";
                        return;
                    }

                    // The scanned code and product name are shown for half a second through
                    // PrintViewScan.
                    if (dtProduct.Rows.Count > 0)
                    {
                        // 바코드 스캔한 상품명 기억
                        m_sProdNameScan = dtProduct.Rows[0]["pname"].ToString();
                        // 상품바코드, 상품명 표시
                        PrintViewScan("상품바코드 : " + this.txtSearchProd.Text.ToString(), "상품명 : " + m_sProdNameScan);
                        
                        // Several products can share one barcode, so each is tried in turn until
                        // one line takes the count.
                        for (int i = 0; i < dtProduct.Rows.Count; i++)
                        {
                            if (goDel == 1)
                            {
                                // 1차 루프
                                break;
                            }                            
                            
                            DataRow cRowP = dtProduct.Rows[i];

                            // Decided per product row, since the same code may be a box barcode on
                            // one product and a piece barcode on another.
                            nBcodeType = GetBcodeType(cRowP);

                            sql = string.Empty;
                            // Filters m_dtTable with a DataTable.Select expression such as "pcode
                            // = 1234", with the code inserted unquoted.
                            sql += " pcode = " + cRowP["code"].ToString();

                            DataRow[] cArowD = m_dtTable.Select(sql);
                            if (cArowD.Length > 0)
                            {
                                for (int j = 0; j < cArowD.Length; j++)
                                {
                                    if (goDel == 1)
                                    {
                                        // 2차 루프
                                        break;
                                    }

                                    DataRow cRowD = cArowD[j];
                                    // Finds the grid row whose DataRowView wraps this line by
                                    // walking row handles from 0 up to the table's row count.
                                    for (int z = 0; z < m_dtTable.Rows.Count; z++)
                                    {
                                        var cRow = this.dataGrid1.GetRow(z) as DataRowView;
                                        if (cRowD == cRow.Row)
                                        {
                                            // Lines with no ordered quantity are skipped.
                                            if (int.Parse(cRowD["non_qty"].ToString()) > 0)
                                            {
                                                // Example: a box barcode on a product with packqty
                                                // 12 adds 12, and a piece barcode adds 1. A pack
                                                // quantity of 0 counts as 1.
                                                if (nBcodeType == 1)
                                                {
                                                    // 그릇 수량
                                                    bcodeQty = int.Parse(cRowP["bowlpackqty"].ToString());
                                                }
                                                else if(nBcodeType == 2)
                                                {
                                                    //box 수량
                                                    bcodeQty = int.Parse(cRowP["packqty"].ToString());
                                                }
                                                else
                                                {
                                                    bcodeQty = 1;
                                                }

                                                if (bcodeQty == 0) bcodeQty = 1;

                                                // Exact fill. Example: qtycheck 8 plus bcodeQty 12
                                                // against non_qty 20 sets qtycheck to 20 and
                                                // colorcheck to 1, plays the confirmation and ends
                                                // both loops.
                                                if (int.Parse(cRowD["qtycheck"].ToString()) + bcodeQty == int.Parse(cRowD["non_qty"].ToString()))
                                                {
                                                    if (cRowD["colorcheck"].ToString() == "1")
                                                    {
                                                        SpeakAsync_New("검수가완료된제품입니다");
                                                    }
                                                    else
                                                    {
                                                        // qtycheck is set to non_qty itself rather than to
                                                        // the sum; in this branch both give the same number.
                                                        cRowD["qtycheck"] = cRowD["non_qty"].ToString();
                                                        cRowD["colorcheck"] = 1;
                                                        cRowD.AcceptChanges();

                                                        SpeakAsync_New("확인");

                                                    }
                                                    // CheckSale plays the completion prompt when this
                                                    // was the last open line, replacing the confirmation
                                                    // just requested.
                                                    CheckSale();                                                    
                                                    goDel = 1;          // 1,2차 루프종료로 이동
                                                    break;
                                                }

                                                // Excess. Example: qtycheck 10 plus 12 against
                                                // non_qty 20 plays the excess prompt and leaves only
                                                // the row-handle loop, so the next line with the
                                                // same product code is still tried.
                                                if (int.Parse(cRowD["qtycheck"].ToString()) + bcodeQty > int.Parse(cRowD["non_qty"].ToString()))
                                                {                                                    
                                                    SpeakAsync_New("체크수량이초과되었습니다");
                                                    break;
                                                }

                                                // A partial count on an incomplete line plays the
                                                // confirmation, and the count is then added.
                                                if (cRowD["colorcheck"].ToString() == "0")
                                                {
                                                    SpeakAsync_New("확인");
                                                }

                                                // Here the sum stays below non_qty, since the exact
                                                // and excess cases were handled above.
                                                cRowD["qtycheck"] = int.Parse(cRowD["qtycheck"].ToString()) + bcodeQty;
                                                cRowD.AcceptChanges();

                                                // Ends the outer loops now that the count has been
                                                // applied.
                                                goDel = 1;

                                                // non_qty와 qtycheck가 맞으면 검수완료 표시
                                                if (cRowD["non_qty"].ToString() == cRowD["qtycheck"].ToString())
                                                {
                                                    if (cRowD["colorcheck"].ToString() == "1")
                                                    {
                                                        SpeakAsync_New("검수가완료된제품입니다");
                                                    }
                                                    else
                                                    {
                                                        cRowD["colorcheck"] = 1;
                                                        cRowD.AcceptChanges();
                                                        SpeakAsync_New("확인");
                                                    }
                                                    CheckSale();
                                                    break;
                                                }
                                            }
                                        }
                                    }

                                    
                                }
                            }
                            else
                            {
                                // The barcode belongs to a product that is not on this invoice;
                                // the loop moves on to the next product found by the barcode.
                                SpeakAsync_New("주문상품이아닙니다");
                            }
                        }
                    }
                    else
                    {
                        SpeakAsync_New("해당바코드로상품을찾을수없습니다");
                    }

                    // The box is cleared after every lookup, whatever the outcome.
                    this.txtSearchProd.Text = "";

                }
            }
        }

        /// <summary>
        /// Classifies the scanned code against one product_m row. Piece columns are tested first,
        /// then box, then bowl, so a code stored under several kinds counts as the first kind
        /// matched. No match returns 0, the piece value.
        /// </summary>
        private int GetBcodeType(DataRow _nRow)
        {
            int nResult = 0;        //반환값 0 : 낱개 1 : 그릇 2 : 박스
            string lsBCode = string.Empty;

            // 바코드 판단
            lsBCode = GMod.CnvSQLData(this.txtSearchProd.Text.ToString().Trim());
            if ( _nRow["pce_bcode1"].ToString() == lsBCode )
            {
                nResult = 0;
            }
            else if (_nRow["pce_bcode2"].ToString() == lsBCode)
            {
                nResult = 0;
            }
            else if ( _nRow["pce_bcode3"].ToString() == lsBCode )
            {
                nResult = 0;
            }
            else if ( _nRow["box_bcode1"].ToString() == lsBCode )
            {
                nResult = 2;
            }
            else if ( _nRow["box_bcode2"].ToString() == lsBCode )
            {
                nResult = 2;
            }
            else if ( _nRow["box_bcode3"].ToString() == lsBCode )
            {
                nResult = 2;
            }
            else if ( _nRow["bowl_bcode1"].ToString() == lsBCode )
            {
                nResult = 1;
            }
            else if ( _nRow["bowl_bcode2"].ToString() == lsBCode )
            {
                nResult = 1;
            }
            else if ( _nRow["bowl_bcode3"].ToString() == lsBCode )
            {
                nResult = 1;
            }

            return nResult;
        }



        /// <summary>
        /// 패킹 검수 완료 됨 확인 ( 모든 의뢰물건의 qty와 qtycheck가 같을경우 true 반환 )
        /// </summary>
        private bool CheckSale(bool _bLastYn = false)
        {
            // Counts lines whose |qtycheck| has reached |qty|, plus lines with qty 0. Example:
            // three lines of which two are complete gives 2 of 3 and returns false with no prompt.
            // When all lines are complete, the completion prompt plays. The result is then true
            // when a recording is running in camera mode, or in any case without a camera. Focus
            // moves to the invoice box unless _bLastYn is set. qty equals non_qty in every load
            // query.
            bool result = false;

            int all_count = 0;
            int check_count = 0;
            double dQty = 0;
            double dQtyCheck = 0;
            
            // With no table or no rows, the invoice is reported as not complete.
            if (m_dtTable == null) return result;

            if (m_dtTable.Rows.Count == 0) return result;

            all_count = m_dtTable.Rows.Count;
            
            for (int j = 0; j < m_dtTable.Rows.Count; j++)
            {
                DataRow cRowD = m_dtTable.Rows[j];

                dQty = Convert.ToDouble(cRowD["qty"]);
                dQtyCheck = Convert.ToDouble(cRowD["qtycheck"]);

                // A zero-quantity line counts as complete.
                if (dQty == 0)
                {
                    check_count++;
                    continue;
                }

                // 체크수량이 수량에 못 미치면 미완료
                if (System.Math.Abs(dQtyCheck) < System.Math.Abs(dQty))
                {
                    continue;
                }

                check_count++;
            }


            // all_count counts every row, including component rows when set components are shown,
            // so each component has to be scanned.
            if (all_count == check_count)
            {
                SpeakAsync_New("모든상품의검수스캔이완료되었습니다");

                // 영상 촬영 사용
                if (m_bVideoYn == true)
                {
                    if (m_bVideoProgressYn == true)
                    {
                        // Moving focus to the invoice box prepares for the next scan, the invoice
                        // number, which completes the job through RefreshSheet.
                        if ( !_bLastYn) this.txtSearchInvoice.Focus();
                        result = true;
                    }
                }
                else
                {
                    if ( !_bLastYn) this.txtSearchInvoice.Focus();
                    result = true;
                }   

            }

            return result;
        }

        /// <summary>
        /// 검수완료 업데이트 처리
        /// </summary>
        private void ProcUpdateSale()
        { 
            // Records completion. The key is the deal number when the job was opened by deal
            // number, otherwise the first row's invoice number. With a camera, a sale_packing_file
            // row holding the video name is inserted first, and the inspection flag is set only if
            // that insert succeeds; without a camera the flag is set directly. The state stamp,
            // flags and product name follow.
            var sql = string.Empty;
            string lsInvNo = string.Empty;          //건별발주여부에 따른 invoiceno_det_moto 이거나 dealnum 값
            
            if ( m_bDealNumUseYn )
            {
                // The dealnum column exists only in the fallback query's result.
                lsInvNo = m_dtTable.Rows[0]["dealnum"].ToString();
            }
            else
            {
                lsInvNo = m_dtTable.Rows[0]["invoiceno_det_moto"].ToString();
            }


            // 영상 촬영 사용
            if (m_bVideoYn == true)
            {
                {
                    //DB 저장
                    DataTable dtTemp = null;

                    // A query on an invc_no that matches no row returns an empty table with the
                    // sale_packing_file columns, which serves as the template for the new row.
                    dtTemp = GVar.Db.GetDataTable("SELECT * FROM sale_packing_file AS a WHERE a.invc_no = '-1'", true, false);
                    m_dbObject.GetNewRow(dtTemp);
                    dtTemp.Rows[0]["invc_no"] = lsInvNo;
                    // Only the file name is stored; btnViewShoot_Click combines it with
                    // m_OutputDirectory.
                    dtTemp.Rows[0]["filename"] = m_OutPutFileName;
                    dtTemp.Rows[0]["data_creator"] = GVar.LoginUser.UserCode;
                    dtTemp.Rows[0].AcceptChanges();
                    // If the insert fails, no UPDATE runs, so inspection_type stays 0.
                    if (m_dbObject.InsertRow(dtTemp.Rows[0], true))
                    {
                        //완료처리
                        if (GVar.ConfigDB.AddonBramezaYn == true )                     // 웹매출건
                        {
                            // The addon table also stamps the inspection date.
                            sql = "UPDATE brameza_sale_invoiceno_m AS a SET";
                            sql += " a.inspection_type = 1, a.inspection_date = NOW()";
                            sql += " WHERE";
                            sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";                        
                        }
                        else
                        {
                            // Mode 0 marks the box-space header; mode 1 marks every sale_d line of
                            // the invoice, or every line of the sale_m rows that carry the deal
                            // number.
                            if (m_iBasePackingData == 0)
                            {
                                // 박스문의주문서
                                sql = "UPDATE zalletra_box_space_sale_m AS a SET";
                                sql += " a.inspection_type = 1";
                                sql += " WHERE";
                                sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                            }
                            else
                            {
                                // 건별주문서
                                if ( m_bDealNumUseYn )
                                {
                                    // With a deal number, the join lets the deal number on sale_m
                                    // select every sale_d line of the order.
                                    sql = "UPDATE sale_d AS a";
                                    sql += " INNER JOIN sale_m AS b ON a.midx = b.midx";
                                    sql += " SET";
                                    sql += " a.inspection_type = 1";
                                    sql += " WHERE";
                                    sql += " b.dealnum = '" + GMod.CnvSQLData(lsInvNo) + "'";
                                }
                                else
                                {                                    
                                    sql = "UPDATE sale_d AS a SET";
                                    sql += " a.inspection_type = 1";
                                    sql += " WHERE";
                                    sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                                }
                            }
                        }

                        GVar.Db.ExecuteNonQuerySilent(sql);
                    }
                    
                }
            }
            else
            {                
                //완료처리
                if (GVar.ConfigDB.AddonBramezaYn == true)                     // 웹매출건
                {
                    sql = "UPDATE brameza_sale_invoiceno_m AS a SET";
                    sql += " a.inspection_type = 1, a.inspection_date = NOW()";
                    sql += " WHERE";
                    sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                }
                else
                {
                    if (m_iBasePackingData == 0)
                    {
                        // 박스문의주문서
                        sql = "UPDATE zalletra_box_space_sale_m AS a SET";
                        sql += " a.inspection_type = 1";
                        sql += " WHERE";
                        sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                    }
                    else
                    {
                        // 건별주문서
                        if ( m_bDealNumUseYn )
                        {
                            sql = "UPDATE sale_d AS a";
                            sql += " INNER JOIN sale_m AS b ON a.midx = b.midx";
                            sql += " SET";
                            sql += " a.inspection_type = 1";
                            sql += " WHERE";
                            sql += " b.dealnum = '" + GMod.CnvSQLData(lsInvNo) + "'";
                        }
                        else
                        {
                            sql = "UPDATE sale_d AS a SET";
                            sql += " a.inspection_type = 1";
                            sql += " WHERE";
                            sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                        }
                    }
                }
                // Without a camera no packing-file row is written, so the invoice has no file name
                // and btnViewShoot_Click reports that no video can be found.
                GVar.Db.ExecuteNonQuerySilent(sql);
            }

            // Writes the end time; UpdatePackingState does nothing unless the AddonHmh563Yn
            // addon is enabled.
            UpdatePackingState(1);                  //촬영종료 타입
            // m_bDealNumUseYn is cleared only after UpdatePackingState above has used it.
            m_bInspectionYn = true;
            m_bDealNumUseYn = false;
            m_sProdNameScan = "";
            
        }

        /// <summary>
        /// 취소처리
        /// </summary>
        private void ProcCancelSale()
        {
            // Reverses a completion. It deletes the packing-file rows for the key, sets
            // inspection_type back to 0 on the same table ProcUpdateSale marked, and stamps the
            // cancel. It then reloads the key through RefreshSheet, which opens a new job and
            // starts recording because the lines are uninspected again.
            var sql = string.Empty;
            string lsInvNo = string.Empty;          //건별발주여부에 따른 invoiceno_det_moto 이거나 dealnum 값

            if (m_bDealNumUseYn)
            {
                lsInvNo = m_dtTable.Rows[0]["dealnum"].ToString();
            }
            else
            {
                lsInvNo = m_dtTable.Rows[0]["invoiceno_det_moto"].ToString();
            }

            // The delete runs only when a row exists for this key.
            if (GVar.Db.GetRowCount("sale_packing_file", "invc_no = '" + GMod.CnvSQLData(lsInvNo) + "'", true) > 0)
            {
                // Only the database row is deleted; the video file stays in m_OutputDirectory.
                sql = "DELETE FROM sale_packing_file WHERE invc_no = '" + GMod.CnvSQLData(lsInvNo) + "'";
                GVar.Db.ExecuteNonQuerySilent(sql);
            }


            if (GVar.ConfigDB.AddonBramezaYn == true)                     // 웹매출건
            {
                sql = "UPDATE brameza_sale_invoiceno_m AS a SET";
                sql += " a.inspection_type = 0, a.inspection_date = NULL";
                sql += " WHERE";
                sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
            }
            else
            {
                if (m_iBasePackingData == 0)
                {
                    // 박스문의주문서
                    sql = "UPDATE zalletra_box_space_sale_m AS a SET";
                    sql += " a.inspection_type = 0";
                    sql += " WHERE";
                    sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                }
                else
                {
                    // 건별주문서
                    if ( m_bDealNumUseYn )
                    {
                        sql = "UPDATE sale_d AS a";
                        sql += " INNER JOIN sale_m AS b ON a.midx = b.midx";
                        sql += " SET";
                        sql += " a.inspection_type = 0";
                        sql += " WHERE";
                        sql += " b.dealnum = '" + GMod.CnvSQLData(lsInvNo) + "'";
                    }
                    else
                    {
                        sql = "UPDATE sale_d AS a SET";
                        sql += " a.inspection_type = 0";
                        sql += " WHERE";
                        sql += " a.invoiceno_det_moto = '" + GMod.CnvSQLData(lsInvNo) + "'";
                    }
                }
            }
            GVar.Db.ExecuteNonQuerySilent(sql);

            // Runs before m_bDealNumUseYn is cleared, so the cancel stamp uses the same key as the
            // update.
            UpdatePackingState(2);                  //패킹취소 타입
            m_bInspectionYn = false;
            m_bDealNumUseYn = false;

            // RefreshSheet reads the key from the text box; in mode 1, a deal number is found
            // again through the fallback query.
            this.txtSearchInvoice.Text = lsInvNo;
            RefreshSheet();
        }

        /// <summary>
        /// 영상보기 클릭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnViewShoot_Click(object sender, RoutedEventArgs e)
        {
            // Opens the recording named in the first row's filename column with the shell's
            // default program; the file must be in m_OutputDirectory on this machine.
            string lsFileName = string.Empty;
            string lsFullFile = string.Empty;   

            if (m_dtTable == null) return;

            if (m_dtTable.Rows.Count == 0) return;

            // filename comes from the LEFT JOIN on sale_packing_file and is empty when no row
            // exists.
            lsFileName = m_dtTable.Rows[0]["filename"].ToString();
            if (lsFileName == "")
            {                
                System.Windows.MessageBox.Show("녹화된 영상을 해당 PC에서 찾을수 없습니다.", "확인");
            }
            else
            {
                lsFullFile = System.IO.Path.Combine(m_OutputDirectory, lsFileName);
                if (System.IO.File.Exists(lsFullFile) == false)
                {
                    System.Windows.MessageBox.Show("녹화된 영상을 해당 PC에서 찾을수 없습니다.", "확인");
                }
                else
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(lsFullFile) { UseShellExecute = true });//녹화된 영상 파일 열기
            }
        }
        #endregion

        #region 설정버튼 클릭 이벤트
        private void btnSetUp_Click(object sender, RoutedEventArgs e)
        {
            // Settings apply only when the dialog returns true; the camera is then stopped, and
            // InitFormConfig reopens it with the saved choice.
            PackingSetUpWindow frm = new PackingSetUpWindow();
            frm.Owner = this;

            if (frm.ShowDialog() != true) return;

            VideoSourceStop();
            InitFormConfig();
        }
        #endregion


        #region <촬영일시중지 , 촬영중단>버튼 이벤트
        private void btnFilmStop_Click(object sender, RoutedEventArgs e)
        {
            FilmStop_Main();
        }

        private void btnProcStop_Click(object sender, RoutedEventArgs e)
        {
            ProcStop_Main();
        }        

        private void FilmStop_Main()
        {
            // Toggles the pause while a recording is running: images, prompt and m_bFilmStopYn
            // flip together. Without a camera it does nothing.
            if (m_bVideoYn == true)
            {
                // 촬영 진행중인 상태라면
                if (m_bVideoProgressYn == true)
                {
                    if (m_bFilmStopYn == false)
                    { 
                        imgView.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영대기_32.png", System.UriKind.Relative));
                        imgFilm.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영재개_32.png", System.UriKind.Relative));
                        SpeakAsync_New("촬영을잠시중지합니다");
                        // The capture thread reads the new flag on its next frame.
                        m_bFilmStopYn = true;
                    }
                    else
                    {
                        imgView.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영중_32.png", System.UriKind.Relative));
                        imgFilm.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영종료_32.png", System.UriKind.Relative));
                        SpeakAsync_New("촬영을재개합니다");
                        m_bFilmStopYn = false;
                    }
                }
                else
                {
                    SpeakAsync_New("촬영중인상태가아닙니다");
                }
            }
        }

        
        private void ProcStop_Main( bool _bEmptyMsgYn = true )
        {
            // With a completed invoice loaded, asks for confirmation and then cancels the
            // completion. Otherwise it aborts an open job: the partial video is deleted and the
            // screen reset. With no open job, it plays the not-in-progress prompt when
            // _bEmptyMsgYn is true, the default that both shown callers use.
            if ( m_bInspectionYn == true )
            {
                SpeakAsync_New("정말패킹완료처리된자료를취소하시겠습니까");
                // The prompt is spoken before the confirmation box opens and keeps playing while
                // it is shown.
                if ( MjLib.MsgBox.ShowYesNo("정말 패킹완료 처리된 자료를 취소하시겠습니까?", "패킹취소" ) == MessageBoxResult.No )
                {
                    return;                    
                }

                // The wait cursor covers the database calls and the reload inside ProcCancelSale.
                this.Cursor = System.Windows.Input.Cursors.Wait;

                ProcCancelSale();

                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
            else
            {
                if (m_bVideoYn == true)
                {
                    // 촬영 진행중인 상태라면
                    if (m_bVideoProgressYn == true)
                    {
                        // The writer is closed under the lock and its file deleted; then
                        // Base_Initalization clears m_bVideoProgressYn, so the capture thread
                        // finds no writer to use.
                        imgView.Source = new BitmapImage(new System.Uri("/Images/패킹_촬영대기_32.png", System.UriKind.Relative));

                        // 파일 삭제
                        DeleteVideoFile();

                        SpeakAsync_New("작업을중지합니다");
                        Base_Initalization();
                    }
                    else
                    {
                        if (_bEmptyMsgYn == true)
                        {
                            SpeakAsync_New("검수가진행중인상태가아닙니다");
                        }
                    }
                }
                else
                {
                    // Without a camera m_OutPutFileName is empty, so DeleteVideoFile below finds
                    // nothing to delete.
                    if (m_bCheckProgressYn == true)
                    {
                        // 파일 삭제
                        DeleteVideoFile();

                        SpeakAsync_New("작업을중지합니다");
                        Base_Initalization();
                    }
                    else
                    {
                        if (_bEmptyMsgYn == true)
                        {
                            SpeakAsync_New("검수가진행중인상태가아닙니다");
                        }
                    }
                }
            }
        }
        #endregion

        private void btnProcEnd_Click(object sender, RoutedEventArgs e)
        {
            ProcEnd();
        }

        /// <summary>
        /// Completes the open job like a rescan of the invoice does, but without the confirmation
        /// RefreshSheet asks for when lines are still missing.
        /// </summary>
        private void ProcEnd()
        {
            // 촬영 진행중인 상태라면 (카메라가 없으면 검수 진행 상태)
            if ((m_bVideoYn ? m_bVideoProgressYn : m_bCheckProgressYn) == true)
            {
                // Sale 수량 업데이트 후 조회 끊기
                ProcUpdateSale();
                // Same order as in RefreshSheet: record the completion first, then stop and reset.
                StopRecording();
            }
            else
            {
                SpeakAsync_New("검수가진행중인상태가아닙니다");
            }
        }
        
        /// <summary>
        /// 특정 시스템 바코드 스캔시 정해진 시나리오 작동
        /// </summary>
        /// <param name="_sBcode"></param>
        /// <returns></returns>
        private bool SystemBacode(string _sBcode)
        {
            // Compares the entry with "COM" plus each configured value, read from the
            // configuration on every call, and runs the matching action. The tests run in a fixed
            // order, so the first match wins. Ordinary input returns false, and the callers then
            // handle it as an invoice or product code.
            bool result = false;

            if (_sBcode == "COM" + GVar.ConfigDB.GetValue("패킹_촬영종료바코드", ""))
            {
                // The actions check the job state themselves; this method only dispatches to them.
                FilmStop_Main();
                result = true;
            }
            else if (_sBcode == "COM" + GVar.ConfigDB.GetValue("패킹_작업취소바코드", ""))
            {   
                ProcStop_Main();
                result = true;
            }
            else if (_sBcode == "COM" + GVar.ConfigDB.GetValue("패킹_저장후촬영종료바코드", ""))
            {   
                ProcEnd();
                result = true;
            }
            
            return result;
        }

        /// <summary>
        /// 상품스캔 영상 삭제 처리
        /// </summary>
        private void DeleteVideoFile()
        {
            // A file can be deleted only after its writer is finished. The writer of the active
            // path is closed under _writerLock, so a frame that is being written completes first.
            // Nothing happens when no recording name is set.
            string lsFileName = string.Empty;

            if ( m_OutPutFileName != "")
            {

                // The writer has to be closed before the file can be deleted; the capture loop may
                // otherwise still hold it open. The lock waits out a frame being written.
                lock (_writerLock)
                if (m_iFrameVideoType == 0)
                {
                    if (videoWriter != null)
                    {
                        videoWriter.Close();
                        videoWriter.Dispose();
                        videoWriter = null;
                    }
                }
                else
                {
                    if (videoWriter_open != null)
                    {
                        videoWriter_open.Release();
                        videoWriter_open.Dispose();
                        videoWriter_open = null;
                    }
                }


                // A file that was never created, for example because the writer did not open, is
                // skipped.
                lsFileName = Path.Combine(m_OutputDirectory, m_OutPutFileName);
                if (System.IO.File.Exists(lsFileName))
                {
                    FileInfo fileInfo = new FileInfo(lsFileName);
                    fileInfo.Delete();
                }
            }
        }

        #region 스피킹 처리     
        /// <summary>
        /// Drops any queued speech and speaks the text through the speech engine.
        /// </summary>
        private void SpeakAsync(string _sMsg)
        {
            m_Synth.SpeakAsyncCancelAll();
            m_Synth.SpeakAsync(_sMsg);
        }


        /// <summary>
        /// Guards _pendingMsg, _audioStopRequest, _audioWorkerStarted and _audioClosing between UI
        /// calls and the audio worker.
        /// </summary>
        private readonly object _audioLock = new object();
        /// <summary>
        /// Auto-reset: each Set wakes the worker once, and several Sets made before it waits count
        /// as one.
        /// </summary>
        private readonly AutoResetEvent _audioSignal = new AutoResetEvent(false);
        /// <summary>
        /// Only the latest request is kept; a newer request replaces it before it plays.
        /// </summary>
        private string _pendingMsg = null;        
        /// <summary>
        /// The worker thread is started lazily by the first request.
        /// </summary>
        private bool _audioWorkerStarted = false;
        /// <summary>
        /// Once true, the worker exits and no new request is accepted; nothing sets it back to
        /// false.
        /// </summary>
        private bool _audioClosing = false;
        /// <summary>
        /// Asks the current playback to stop; the worker clears it when it takes the next message.
        /// </summary>
        private bool _audioStopRequest = false;

        /// <summary>
        /// Set by btnClose_Click. It makes Window_Closing skip the camera check and SpeakAsync_New
        /// ignore new prompts.
        /// </summary>
        private bool _isClosing = false;        


        /// <summary>
        /// 안내 음성 재생 요청 ( 마지막 요청만 유지, 재생 중이면 중단 후 교체 )
        /// </summary>
        /// <param name="_sMsg"></param>
        private void SpeakAsync_New(string _sMsg)
        {
            // Latest-wins request: the message replaces any pending one, asks the current playback
            // to stop and wakes the worker, starting it on first use. Example: a confirmation
            // followed at once by the completion prompt cuts the first within about 50 ms and
            // plays only the second. Exceptions are swallowed, so a prompt never breaks the
            // calling handler.
            try
            {
                if (string.IsNullOrEmpty(_sMsg)) return;

                lock (_audioLock)
                {
                    // Requests made during or after shutdown are dropped.
                    if (_isClosing || _audioClosing) return;

                    // 큐 대신 마지막 요청만 유지
                    _pendingMsg = _sMsg;

                    // 워커가 현재 재생 중이라면 중단 요청
                    _audioStopRequest = true;                    
                    if (!_audioWorkerStarted)
                    {
                        // Started as a long-running task, so the blocking playback gets its own
                        // thread instead of holding a pool thread or the UI thread.
                        _audioWorkerStarted = true;
                        // 전용 백그라운드 스레드로 재생 워커 시작
                        Task.Factory.StartNew(AudioWorkerLoop, TaskCreationOptions.LongRunning);
                    }

                    // Wakes the worker if it is waiting; if it is playing, the poll in
                    // PlayMp3Blocking sees the new message.
                    _audioSignal.Set();
                }
            }
            catch
            {
                ;
            }
        }

        private void AudioWorkerLoop()
        {
            // Endless worker loop. It waits for a signal, returns when closing, takes and clears
            // the pending message, and plays it to the end or until interrupted. Exceptions are
            // swallowed, so the loop keeps running.
            while (true)
            {
                try
                {
                    // 재생 신호 대기
                    _audioSignal.WaitOne();

                    // Checked right after waking, so the Set in Window_Closing ends the thread.
                    if (_audioClosing) return;

                    string msgToPlay = null;
                    lock (_audioLock)
                    {
                        msgToPlay = _pendingMsg;
                        _pendingMsg = null;
                        // Clearing the stop request when a message is taken means only requests
                        // made during this playback can cut it.
                        _audioStopRequest = false;
                    }

                    if (string.IsNullOrEmpty(msgToPlay))
                    {
                        // A wake-up with nothing pending, such as one from StopPlayback, goes back
                        // to waiting.
                        continue;
                    }

                    // Blocks this thread until the prompt ends or is interrupted. A request made
                    // in the meantime has already signalled the event, so the next wait returns at
                    // once and that prompt plays next.
                    PlayMp3Blocking(msgToPlay);
                }
                catch
                {
                    ;
                }
            }
        }

        // 안내 메시지별 mp3 리소스
        private Dictionary<string, byte[]> m_Mp3Resources;

        /// <summary>
        /// Plays the mp3 resource stored under the message key; an unknown key plays nothing.
        /// Playback is polled every 50 ms and stopped when a stop is requested, the window is
        /// closing or a newer message is pending. It then waits up to 300 ms for NAudio's stopped
        /// event before disposing the player, reader and stream.
        /// </summary>
        private void PlayMp3Blocking(string msg)
        {
            // Keys must match exactly the strings used when the constructor built the table.
            if (!m_Mp3Resources.TryGetValue(msg, out byte[] mp3Bytes)) return;

            WaveOutEvent waveOut = null;
            Mp3FileReader mp3Reader = null;
            MemoryStream ms = null;

            // 재생 종료 신호
            ManualResetEventSlim stoppedEvent = new ManualResetEventSlim(false);

            try
            {
                ms = new MemoryStream(mp3Bytes);
                mp3Reader = new Mp3FileReader(ms);

                // A Volume of 1.0 is the full output level of the WaveOutEvent.
                waveOut = new WaveOutEvent { Volume = 1.0f };

                // PlaybackStopped fires both at the natural end and after Stop, so the wait below
                // ends either way.
                waveOut.PlaybackStopped += (s, e) =>
                {
                    stoppedEvent.Set();
                };

                waveOut.Init(mp3Reader);
                // Play returns at once; the loop below waits for the end or for an interrupt.
                waveOut.Play();

                while (!stoppedEvent.Wait(50)) 
                {
                    bool shouldStop = false;
                    lock (_audioLock) 
                    {
                        // A pending message alone is enough to stop, so a newer prompt never waits
                        // for the old one to finish.
                        shouldStop = _audioStopRequest || _audioClosing || _pendingMsg != null;
                    }

                    if (shouldStop)
                    {
                        try { waveOut.Stop(); } catch { }
                        break;
                    }
                }

                // Gives the device time to report the stop before its objects are disposed.
                stoppedEvent.Wait(300); 
            }
            catch
            {
                ;
            }
            finally 
            {
                // Disposes in reverse order of creation, each in its own try.
                try { waveOut?.Dispose(); } catch { }
                try { mp3Reader?.Dispose(); } catch { }
                try { ms?.Dispose(); } catch { }
                try { stoppedEvent.Dispose(); } catch { }
            }
        }

        private void StopPlayback()
        {
            // Cuts the current prompt and drops any pending one without ending the worker, unlike
            // the shutdown in Window_Closing.
            try
            {
                lock (_audioLock)
                {
                    _pendingMsg = null;
                    _audioStopRequest = true;
                    _audioSignal.Set(); 
                }
            }
            catch
            {
                ;
            }
        }

        #endregion


        /// <summary>
        /// Shows one or two lines in the scan labels for 500 ms, then clears them. Calls are not
        /// cancelled, so when calls overlap, the delay of an earlier call clears the text of a
        /// later one.
        /// </summary>
        private async void PrintViewScan(string _sMsg, string _sMsg2 = "")
        {
            try
            {
                this.txtScanProd.Text = _sMsg;
                this.txtScanProd2.Text = _sMsg2;
                // The await resumes on the UI thread, so the labels are cleared there.
                await Task.Delay(500);
                this.txtScanProd.Text = "";
                this.txtScanProd2.Text = "";
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }


        private void UpdatePackingState(int _iType)
        {
            // Stamps who and when on the order rows, and only when AddonHmh563Yn is on. Type 0
            // marks a start, 1 the end, 2 a cancel and 3 a repack. The key and target table follow
            // the same rules as in ProcUpdateSale.
            if (GVar.ConfigDB.AddonHmh563Yn == false) return;

            string lsSql = string.Empty;
            // A missing login user id becomes an empty string.
            string lsUserId = GMod.CnvSQLData(GVar.LoginUser.UserID ?? "");
            string lsInvNo = string.Empty;

            if (m_bDealNumUseYn)
            {
                // GMod.CnvSQLData is applied here because the key is embedded directly in the
                // literals below.
                lsInvNo = GMod.CnvSQLData(m_dtTable.Rows[0]["dealnum"].ToString());
            }
            else
            {
                lsInvNo = GMod.CnvSQLData(m_dtTable.Rows[0]["invoiceno_det_moto"].ToString());
            }

            if (m_iBasePackingData == 0)
            {                
                lsSql = "UPDATE zalletra_box_space_sale_m AS a SET";
                switch (_iType)
                {
                    case 0:     //촬영시작
                        // A start on an invoice that was never cancelled writes the first-start
                        // columns, and a start after a cancel writes the repack columns. The value
                        // is read from the first row loaded before this call, so it reflects the
                        // state before the start.
                        if ( m_dtTable.Rows[0]["data_cancel_time"].ToString() == "")
                        {
                            lsSql += " a.data_ex = '" + lsUserId + "'";
                            lsSql += " , a.data_ex_stime = NOW()";
                        }
                        else
                        {
                            lsSql += " a.data_ex_up = '" + lsUserId + "'";
                            lsSql += " , a.data_ex_up_time = NOW()";
                        }

                        break;
                    case 1:     //촬영종료
                        // The end stamp is written on completion, from ProcUpdateSale.
                        lsSql += " a.data_ex_etime = NOW()";
                        break;
                    case 2:     //패킹취소
                        // This cancel stamp is what case 0 checks, in mode 0 and on the
                        // deal-number path, to choose the repack columns at the next start.
                        lsSql += " a.data_cancel = '" + lsUserId + "'";
                        lsSql += " , a.data_cancel_time = NOW()";
                        break;
                    case 3:     //재패킹
                        lsSql += " a.data_ex_up = '" + lsUserId + "'";
                        lsSql += " , a.data_ex_up_time = NOW()";
                        break;
                }
                lsSql += " WHERE";
                lsSql += " a.invoiceno_det_moto = '" + lsInvNo + "'";                
            }
            else
            {
                if (m_bDealNumUseYn)
                {
                    // Joining sale_m lets the deal number select every line of the order.
                    lsSql = "UPDATE sale_d AS a";
                    lsSql += " INNER JOIN sale_m AS b ON a.midx = b.midx";
                    lsSql += " SET";
                    switch (_iType)
                    {
                        case 0:     //촬영시작
                            if ( m_dtTable.Rows[0]["data_cancel_time"].ToString() == "" )
                            {
                                lsSql += " a.data_ex = '" + lsUserId + "'";
                                lsSql += " , a.data_ex_stime = NOW()";
                            }
                            else
                            {
                                lsSql += " a.data_ex_up = '" + lsUserId + "'";
                                lsSql += " , a.data_ex_up_time = NOW()";
                            }
                            
                            break;
                        case 1:     //촬영종료
                            lsSql += " a.data_ex_etime = NOW()";
                            break;
                        case 2:     //패킹취소
                            lsSql += " a.data_cancel = '" + lsUserId + "'";
                            lsSql += " , a.data_cancel_time = NOW()";
                            break;
                        case 3:     //재패킹
                            lsSql += " a.data_ex_up = '" + lsUserId + "'";
                            lsSql += " , a.data_ex_up_time = NOW()";
                            break;
                    }
                    lsSql += " WHERE";
                    lsSql += " b.dealnum = '" + lsInvNo + "'";
                }
                else
                {
                    lsSql = "UPDATE sale_d AS a SET";
                    switch (_iType)
                    {
                        case 0:     //촬영시작
                            // On the invoice path of mode 1, the test is whether a start time is
                            // already stored. Example: a second job on the same lines writes
                            // data_ex_up instead of data_ex.
                            if (m_dtTable.Rows[0]["data_ex_stime"].ToString() == "")
                            {
                                lsSql += " a.data_ex = '" + lsUserId + "'";
                                lsSql += " , a.data_ex_stime = NOW()";
                            }
                            else
                            {
                                lsSql += " a.data_ex_up = '" + lsUserId + "'";
                                lsSql += " , a.data_ex_up_time = NOW()";
                            }
                            break;
                        case 1:     //촬영종료
                            lsSql += " a.data_ex_etime = NOW()";
                            break;
                        case 2:     //패킹취소
                            lsSql += " a.data_cancel = '" + lsUserId + "'";
                            lsSql += " , a.data_cancel_time = NOW()";
                            break;
                        case 3:     //재패킹
                            lsSql += " a.data_ex_up = '" + lsUserId + "'";
                            lsSql += " , a.data_ex_up_time = NOW()";
                            break;
                    }
                    lsSql += " WHERE";
                    lsSql += " a.invoiceno_det_moto = '" + lsInvNo + "'";
                }
            }

            GVar.Db.ExecuteNonQuerySilent(lsSql);
            
        }
    }
}
