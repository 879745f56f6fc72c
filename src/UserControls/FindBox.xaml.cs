/*
 * A lookup box that pairs a visible name text box with code, sub-code and display-code (txtCode1)
 * boxes. Enter or the search button runs DoFind, which calls Finding, which calls ShowFindWindow.
 * That opens a modal window supplied by an IFindBox implementation and fills the boxes from the
 * first returned row through SetFindedData, then raises AfterFind. When several rows come back,
 * the name gets a count suffix, ResultMutiCode stores an " in (...)" code list for the next
 * search, and the name box turns LawnGreen. Editing the name after a find clears the code.
 * m_lastFindCode and m_lastFindName let LostFocus restore a required value. Setters clear txtCode
 * before changing txtName so the TextChanged handler does not undo them.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using MjLib.DB;
using Garbenix.BaseClasses;
using Garbenix.Modules;
using MjLib;
using Garbenix;

namespace Garbenix.UserControls
{
    [DefaultEvent("AfterFind")]
    public partial class FindBox : UserControl
    {
        public BizMode bizmode;

        #region Enums
        /// <summary>
        /// Selects the data to look up. In this class only Customers and Product change how
        /// txtCode1 is filled, and only BillNote hides the code boxes on load.
        /// </summary>
        public enum FindBoxFindType
        {
            None,
            Offices,
            StoreHouses,
            Employees,
            Customers,
            Product,
            CreditCard,
            Bankbook,
            BillNote,
            Project,
            CashBookAcnt,
            CustomerContact,
            Depart,
            Slip,
            AcntCode, //계정과목
            AcntCustomers, //거래처
            CashBookSubCode, //자금과목
            Category, //상품 분류
            ProductStatus //상품 상태
        }
        #endregion

        #region Delegates
        /// <summary>
        /// 엔터 -> 검색 클릭 이벤트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="extra1">검색 방법(1=엔터, 2=상하방향키)</param>
        public delegate void ReTryEnterKeyDownEventHandler(object sender, int extra1);
        /// <summary>
        /// Relays the name box's TextChanged to subscribers before the control reacts to the edit
        /// itself.
        /// </summary>
        public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
        /// <summary>
        /// succ is true after a successful DoFind, and false when the name is emptied after a code
        /// had been found.
        /// </summary>
        public delegate void AfterFindEventHandler(object sender, bool succ);
        #endregion

        #region Events
        public event AfterFindEventHandler AfterFind;
        /// <summary>
        /// DoFind raises this with 0 when Enter is pressed while a code is already set, instead of
        /// searching again.
        /// </summary>
        public event ReTryEnterKeyDownEventHandler ReTryEnterKeyDown;
        public event TextChangedEventHandler TextChanged;
        #endregion

        #region Variables
        public int ccode = -1;
        public bool isGetByBarcode = false;
        public int scode = -1;
        public bool isSearchProduct = false;

        /// <summary>
        /// Supplies the find window, its default params, name-by-code lookups and row-to-field
        /// mapping; Finding returns false while it is null, and FindNameByCode calls it without a
        /// null check.
        /// </summary>
        private IFindBox m_intfFindBox;
        /// <summary>
        /// Captured on Loaded and used as Owner of the modal find window.
        /// </summary>
        private Window m_parentWindow;

        /// <summary>
        /// 마지막으로 검색한 회사 이름
        /// </summary>
        private string m_lastFindName = string.Empty;
        /// <summary>
        /// 마지막으로 검색한 회사 코드
        /// </summary>
        private string m_lastFindCode = string.Empty;
        /// <summary>
        /// Written by DoFind alongside the last code and name.
        /// </summary>
        private string m_lastFindSubCode = string.Empty;

        /// <summary>
        /// Set only inside Finding, so LostFocus and re-entrant searches can tell that a find
        /// window is open.
        /// </summary>
        private bool m_isFinding;
        private bool m_isHideCode;

        /// <summary>
        /// Set by a right mouse press on the name box and consumed by the next keyboard focus, so
        /// that focus skips SelectAll.
        /// </summary>
        private bool m_isRigtClick = false;
        #endregion

        /// <summary>
        /// ResultMutiCode starts as an empty string because Finding compares it with string.Empty
        /// to decide whether a previous multi selection is passed on.
        /// </summary>
        public FindBox()
        {
            InitializeComponent();

            EnterMoveNextControl = true;
            ResultMutiCode = string.Empty;
        }

        #region Properties
        /// <summary>
        /// 검색을 진행중인지 여부
        /// </summary>
        [Description("검색을 진행중인지 여부")]
        [Category("Ralrarex")]
        public bool IsFinding { get { return m_isFinding; } }
        /// <summary>
        /// 검색할 자료 종류
        /// </summary>
        [Description("검색할 자료 종류")]
        [Category("Ralrarex")]
        public FindBoxFindType FindTypes { get; set; }

        /// <summary>
        /// 검색창에 보낼 Params
        /// </summary>
        [Browsable(false)]
        public FindWindowParamsBase Parms { get; set; }
        /// <summary>
        /// 검색창에서 선택된 Row
        /// </summary>
        [Browsable(false)]
        public DataRow ResultDataRow { get; private set; }
        /// <summary>
        /// 검색창에서 선택된 Table
        /// </summary>
        [Browsable(false)]
        public DataTable ResultDataTable { get; private set; }
        /// <summary>
        /// 검색창 전체 조회 리스트
        /// </summary>
        [Browsable(false)]
        public DataTable ResultDataTable_Real { get; private set; }

        /// <summary>
        /// 검색창에서 선택된 MultiCode
        /// </summary>
        [Browsable(false)]
        public string ResultMutiCode { get; private set; }

        /// <summary>
        /// 엔터키와 상하방향키를 눌렀을때 Tab처리 여부
        /// </summary>
        [Description("엔터키와 상하방향키를 눌렀을때 Tab처리 여부")]
        [Category("Ralrarex")]
        public bool EnterMoveNextControl { get; set; }
        /// <summary>
        /// 필수 입력인지 여부. 즉 필수일 경우 빈값을 허용안함. 이 값을 true로 설정 후 공란 입력시 이전값으로 되돌아 갑니다.
        /// </summary>
        [Description("필수 입력인지 여부. 즉 필수일 경우 빈값을 허용안함. 이 값을 true로 설정 후 공란 입력시 이전값으로 되돌아 갑니다.")]
        [Category("Ralrarex")]
        [DefaultValue(false)]
        public bool IsRequired { get; set; }
        /// <summary>
        /// 코드를 숨길지 여부
        /// </summary>
        [Description("코드를 숨길지 여부")]
        [Category("Ralrarex")]
        public bool IsHideCode
        {
            // Hidden, not Collapsed, so txtCode1 keeps its layout space when the code is hidden.
            get { return m_isHideCode; }
            set
            {
                m_isHideCode = value;

                if (m_isHideCode)
                {
                    this.txtCode1.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    this.txtCode1.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// 텍스트값을 구하거나 설정합니다.
        /// </summary>
        [Description("텍스트값을 구하거나 설정합니다.")]
        [Category("Ralrarex")]
        public string Text
        {
            // Setting Text clears the code boxes first, so the name change does not go through
            // TextChanged's clearing branch, and the value counts as an unresolved name.
            get { return this.txtName.Text; }
            set
            {
                this.txtCode.Text = string.Empty;
                this.txtCode1.Text = string.Empty;
                this.txtName.Text = value;

                // An empty value also forgets the last find, so LostFocus has nothing to restore
                // even when IsRequired is set.
                if (value == string.Empty)
                {
                    m_lastFindName = string.Empty;
                    m_lastFindCode = string.Empty;
                }
            }
        }
        /// <summary>
        /// 코드값을 구합니다.
        /// </summary>
        [Browsable(false)]
        public string Code
        {
            get { return this.txtCode.Text; }
        }
        /// <summary>
        /// 서브코드값을 구합니다.
        /// </summary>
        [Browsable(false)]
        public string SubCode
        {
            get { return this.txtSubCode.Text; }
        }
        #endregion

        #region Methods
        #region Events
        /// <summary>
        /// 컨트롤 로딩될때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removes this control's Loaded handlers through ControlsUtil, so a later reload does
            // not repeat this setup.
            ControlsUtil.RemoveRoutedEventHandlers(this, UserControl.LoadedEvent);

            LoadInterfaceFindBox();

            // BillNote lookups hide both the code box and the display code box.
            switch (FindTypes)
            {
                case FindBoxFindType.BillNote:
                    this.txtCode.Visibility = System.Windows.Visibility.Hidden;
                    this.txtCode1.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }

            //상위 폼 핸들
            m_parentWindow = Window.GetWindow(this);

            //MultiButton 추가
            if (Parms != null)
            {
                if (Parms.IsAllowMultiSelect)
                {
                    this.btnSearch_Mutil.Visibility = Visibility.Visible;
                    this.btnSearch.Visibility = Visibility.Hidden;

                    // Multi-button-only mode hides the name and display code. Setting m_isHideCode
                    // directly keeps SetMutiTextBox from showing txtCode1 again.
                    if (Parms.IsMultiButtonOnly)
                    {
                        this.txtName.Visibility = Visibility.Hidden;
                        this.txtCode1.Visibility = Visibility.Hidden;

                        m_isHideCode = true;
                    }
                }
                else
                {
                    this.btnSearch_Mutil.Visibility = Visibility.Hidden;
                    this.btnSearch.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// 포커스 잃었을때 공백이면 저장된 검색 코드로 넣어주기
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            // While a find window is open, focus leaves the box, so no restore is attempted then.
            if (m_isFinding) return;

            if (this.txtCode.Text == string.Empty)
            {
                // Only a required box that lost its code reverts to the last accepted code and
                // name.
                if (IsRequired && m_lastFindCode != string.Empty)
                {
                    SetTextCode(m_lastFindCode, m_lastFindName);
                }
            }
        }

        /// <summary>
        /// 윈도우키를 눌렀을때의 이벤트(여기서는 Alt + I 키를 눌러 저장된 회사명으로 바로 수정페이지 열기)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.System:

                    // Alt combinations arrive as Key.System, with the real key in SystemKey.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.SystemKey == Key.I)
                    {
                        // ShowEditWindow returns at once for 0, which GetCodeToInt gives when no
                        // code is set.
                        ShowEditWindow(GetCodeToInt(0));
                        
                        e.Handled = true;
                    }

                    break;
            }
        }

        /// <summary>
        /// 검색 버튼 클릭시
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Passing true forces a search even when a code is already set; in that case the
            // phrase stays empty, so the window opens with empty FindText.
            DoFind(true);

            // In multi-button-only mode the name box is hidden, so focus goes back to the multi
            // button.
            if (Parms != null && Parms.IsMultiButtonOnly)
            {
                this.btnSearch_Mutil.Focus();
            }            
        }

        /// <summary>
        /// 이름 텍스트가 변경되었을때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (TextChanged != null) TextChanged(this, e);

            // A non-empty code here means the user edited the name after a find, so the match is
            // discarded. Setters avoid this branch by clearing txtCode before changing the name.
            if (this.IsLoaded && !DesignerProperties.GetIsInDesignMode(this) && this.txtCode.Text != string.Empty)
            {
                this.txtCode.Text = string.Empty;
                this.txtCode1.Text = string.Empty;

                // ResultDataTable_Real is kept, so SetMutiTextBox can still see a previous
                // multi-row result.
                this.ResultDataRow = null;
                this.ResultDataTable = null;

                //MulitButton 기능 활성화
                SetMutiTextBox();

                if (this.txtName.Text == "")
                {
                    // An emptied name reports a failed find so listeners can clear dependent
                    // fields.
                    if (AfterFind != null) AfterFind(this, false);
                }
            }
            else
            {
                if (this.txtCode.Text == string.Empty)
                {
                    // Any name change while no code is set forgets the multi-code list. DoFind
                    // relies on this order and rebuilds the list after assigning the name.
                    ResultMutiCode = string.Empty;
                }
            }
        }

        /// <summary>
        /// 이름 텍스트에서 키보드를 눌렀을때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            int shift = 0;

            // Enter always runs DoFind. A failed search stops here, leaving focus in the name box
            // where Finding's caller put it.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                if (DoFind() == false) return;
            }

            // With EnterMoveNextControl set, Enter and Down move to the next control and Up to the
            // previous one; otherwise Enter still searches but focus stays.
            if (EnterMoveNextControl)
            {
                switch (e.Key)
                {
                    case Key.Return:
                    case Key.Down:

                        shift = 1;
                        break;

                    case Key.Up:

                        shift = -1;
                        break;
                }
            }

            if (shift != 0)
            {
                e.Handled = true;

                if (shift == 1)
                {
                    this.txtName.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
                else
                {
                    this.txtName.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                }
            }
        }

        /// <summary>
        /// 이름 텍스트박스에 키보드 포커스가 들어왔을때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtName_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // A right-click leaves the current selection so the context menu acts on it; any other
            // focus selects all text.
            if (m_isRigtClick)
            {
                m_isRigtClick = false;
            }
            else this.txtName.SelectAll();
        }

        /// <summary>
        /// 이름 텍스트박스에 마우스가 눌렸을때
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtName_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The first left click only focuses and is swallowed, so it cannot place a caret that
            // would cancel the SelectAll in the focus handler.
            if (this.txtName.IsKeyboardFocusWithin == false)
            {
                this.txtName.Focus();
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// 코드를 int형으로 불러옵니다
        /// </summary>
        /// <param name="_defaultValue">변환 오류시 반환값</param>
        /// <returns></returns>
        public int GetCodeToInt(int _defaultValue = 0)
        {
            // The default is returned only for empty text. Other text goes to int.Parse, which
            // throws on non-numeric or out-of-range values.
            if (this.txtCode.Text == string.Empty)
            {
                return _defaultValue;
            }
            else
            {
                return int.Parse(this.txtCode.Text);
            }
        }

        /// <summary>
        /// 서브코드를 int 형으로 불러옵니다.
        /// </summary>
        /// <param name="_defaultValue"></param>
        /// <returns></returns>
        public int GetSubCodeToInt(int _defaultValue = 0)
        {
            if (this.txtSubCode.Text == string.Empty)
            {
                return _defaultValue;
            }
            else
            {
                return int.Parse(this.txtSubCode.Text);
            }
        }
        /// <summary>
        /// 코드로 이름을 조회
        /// 조회된 데이터가 있다면 이름란에 채워줌
        /// 비어있다면 공백으로 채움
        /// </summary>
        /// <param name="_code"></param>
        /// <returns></returns>
        public void FindNameByCode(string _code, Database _db)
        {
            // A null or empty code resets the boxes, the result row and table, and the last-find
            // memory, but leaves txtSubCode as it is.
            if (string.IsNullOrEmpty(_code))
            {
                this.txtCode.Text = string.Empty;
                this.txtName.Text = string.Empty;
                this.txtCode1.Text = string.Empty;

                this.ResultDataRow = null;
                this.ResultDataTable = null;

                m_lastFindName = string.Empty;
                m_lastFindCode = string.Empty;

            }
            else
            {
                if (m_intfFindBox == null) LoadInterfaceFindBox();

                string obj = m_intfFindBox.GetNameByCode(_code, _db);

                // txtCode is emptied before the name is assigned so TextChanged keeps the result
                // fields, then the code and its display code are filled.
                this.txtCode.Text = string.Empty;
                this.txtName.Text = obj;
                this.txtCode.Text = _code;
                this.txtCode1.Text = FindCode1_Main(_code);

                this.ResultDataRow = null;
                this.ResultDataTable = null;

                m_lastFindName = obj;
                m_lastFindCode = _code;
            }
        }

        /// <summary>
        /// 텍스트 박스에 조회할 검색어를 입력하면 검색
        /// </summary>
        /// <param name="bSeachBtn"></param>
        /// <returns></returns>
        public bool DoFind(bool bSeachBtn = false)
        {
            string sCode, sSubCode, sName;
            string phrase = string.Empty;

            // With a code already set, Enter is not a new search; it raises ReTryEnterKeyDown only
            // if Return is physically down, and returns true so the key handler moves focus on.
            if (!string.IsNullOrEmpty(this.txtCode.Text))
            {
                //엔터키를 누르고 검색을 시도했을 때, 코드가 있음
                if (!bSeachBtn)
                {
                    if (Keyboard.IsKeyDown(Key.Return) == true)
                    {
                        if (ReTryEnterKeyDown != null) ReTryEnterKeyDown(this, 0);
                    }
                    return true;
                }
            }
            else
            {
                phrase = this.txtName.Text;
            }

            // On failure or cancel, focus returns to the name box and the current fields are left
            // unchanged.
            if (Finding(phrase, out sCode, out sSubCode, out sName) == false)
            {
                txtName.Focus();
                return false;
            }

            // The multi-code list is reset before the new result is written; TextChanged also
            // clears it when the name is assigned with txtCode empty.
            ResultMutiCode = "";

            // With 3 rows the name becomes the first row's name, then resource Str04418, then "2",
            // then Str03460. ResultDataTable_Real is non-null here because Finding returned true.
            if (ResultDataTable_Real.Rows.Count > 1)
            {
                sName = sName + Properties.Resources.Str04418 + (ResultDataTable_Real.Rows.Count - 1) + Properties.Resources.Str03460;
            }

            // Clearing the code before setting the name keeps TextChanged from discarding the new
            // result.
            this.txtCode.Text = string.Empty;
            this.txtName.Text = sName;

            //MultiCode 입력

            if (ResultDataTable_Real.Rows.Count > 1)
            {
                // The code list must be built after the name assignment, or TextChanged's
                // empty-code branch would blank it again.
                SetMutiCode();
            }

            this.txtCode.Text = sCode;
            this.txtCode1.Text = FindCode1_Main(sCode);
            this.txtSubCode.Text = sSubCode;

            // The remembered name includes the count suffix, so a restore on LostFocus shows the
            // same text.
            m_lastFindName = sName;
            m_lastFindCode = sCode;
            m_lastFindSubCode = sSubCode;

            if (AfterFind != null) AfterFind(this, true);

            // Runs after AfterFind, so handlers see the boxes before the multi-result colouring is
            // applied.
            SetMutiTextBox();

            return true;
        }

        /// <summary>
        /// 조회할 자료를 비교하여 검색하고 구해온 자료값이 있으면 true, 없으면 false
        /// </summary>
        /// <param name="_findText">검색할 텍스트</param>
        /// <param name="_code">검색된 코드</param>
        /// <param name="_subcode">검색된 서브코드</param>
        /// <param name="_name"></param>
        /// <returns></returns>
        private bool Finding(string _findText, out string _code, out string _subcode, out string _name)
        {
            // The full copy is reset first, so a failed search does not leave an older result list
            // behind.
            ResultDataTable_Real = null;

            _code = string.Empty;
            _subcode = string.Empty;
            _name = string.Empty;

            // A second call while a window is open returns false before the try, so the finally
            // never clears the flag owned by the first call.
            if (m_isFinding) return false;
            try
            {
                m_isFinding = true;

                if (m_intfFindBox == null) return false;

                //Parms 생성
                if (Parms == null) Parms = m_intfFindBox.GetFindParams();
                // FindText is overwritten on every search, while Parms itself is reused; the
                // previous " in (...)" list is passed only when one exists.
                Parms.FindText = _findText;
                if (ResultMutiCode != string.Empty) Parms.ResultMutiCode = ResultMutiCode;

                //ShowFind
                ResultDataTable = ShowFindWindow(Parms);

                if (ResultDataTable == null || ResultDataTable.Rows.Count == 0)
                {
                    ResultDataRow = null;
                    return false;
                }

                // ResultDataTable_Real keeps every returned row even after TextChanged nulls
                // ResultDataTable; DoFind counts it and SetMutiCode reads its code column.
                ResultDataTable_Real = ResultDataTable.Copy();

                //결과 리턴
                ResultDataRow = ResultDataTable.Rows[0];
                // Only the first row fills code, sub-code and name; the other rows are represented
                // by the count suffix and ResultMutiCode.
                m_intfFindBox.SetFindedData(out _code, out _subcode, out _name, ResultDataRow);

                return true;
            }
            finally
            {
                m_isFinding = false;
            }
        }

        /// <summary>
        /// 매개변수 값으로 QueryForm을 띄워 그 결과값을 반환합니다.
        /// </summary>
        /// <param name="_parms"></param>
        /// <returns></returns>
        private DataTable ShowFindWindow(FindWindowParamsBase _parms)
        {
            Window window = m_intfFindBox.GetFindWindow(_parms);
            // The owner ties the modal window to the form hosting this control.
            window.Owner = m_parentWindow;

            IFindWindow intfFindWindow = window as Garbenix.BaseClasses.IFindWindow;
            // Windows that do not implement IFindWindow cannot return a table, so a resource
            // message is shown and the search counts as empty.
            if (intfFindWindow == null)
            {
                MessageBox.Show(Properties.Resources.Str03965); return null;
            }

            // A cancelled or closed dialog (false or null) counts as no result.
            if (window.ShowDialog() != true) return null;

            return intfFindWindow.GetResultTable();
        }

        /// <summary>
        /// Focus and SelectAll act on the name box. Because this Focus hides rather than overrides
        /// UIElement.Focus, calls through a base-type reference reach the base method.
        /// </summary>
        public bool Focus()
        {
            return this.txtName.Focus();
        }

        public void SelectAll()
        {
            this.txtName.SelectAll();
        }

        /// <summary>
        /// 코드, 이름 없앰
        /// </summary>
        public void ClearTextAndCode()
        {
            // Nothing happens in the designer or when both code and name are already empty. The
            // code is cleared before the name so no AfterFind(false) is raised.
            if (DesignerProperties.GetIsInDesignMode(this) || (this.txtCode.Text == string.Empty && this.txtName.Text == string.Empty)) return;

            this.txtCode.Text = string.Empty;
            this.txtSubCode.Text = string.Empty;
            this.txtCode1.Text = string.Empty;
            this.txtName.Text = string.Empty;

            m_lastFindName = string.Empty;
            m_lastFindCode = string.Empty;

            this.ResultDataRow = null;
            this.ResultDataTable = null;
        }

        public void SetTextCode(string _code, string _name, string _subcode = "")
        {
            // Same order as DoFind: the code is emptied before the name changes, so TextChanged
            // keeps the result fields and only resets ResultMutiCode.
            this.txtCode.Text = string.Empty;
            this.txtName.Text = _name;

            this.txtCode.Text = _code;
            this.txtSubCode.Text = _subcode;

            this.txtCode1.Text = FindCode1_Main(_code);

            this.ResultDataRow = null;
            this.ResultDataTable = null;

            m_lastFindName = _name;
            m_lastFindCode = _code;
        }

        public void SetTextCode(object _code, object _name, object _subcode = null)
        {
            // A null _code or _name throws on ToString; DBNull values become empty strings; a null
            // _subcode becomes "".
            SetTextCode(_code.ToString(), _name.ToString(), _subcode == null ? "" : _subcode.ToString());
        }

        #region MultiButton 기능 호출 할때 텍스트 상자 변경
        /// <summary>
        /// 텍스트 상자 변경
        /// </summary>
        private void SetMutiTextBox()
        {
            // Single-row or no result shows txtCode1 (unless hidden) on white. A multi-row result
            // still attached to a code hides txtCode1 on LawnGreen. A multi-row list whose code
            // was cleared is forgotten and shown white.
            if (ResultDataTable == null || ResultDataTable.Rows.Count == 1)
            {
                if (ResultDataTable_Real == null || ResultDataTable_Real.Rows.Count == 1)
                {
                    if (!m_isHideCode) this.txtCode1.Visibility = System.Windows.Visibility.Visible;
                    txtName.Background = new SolidColorBrush(Colors.White);
                }
                else
                {
                    if (this.txtCode.Text == "")
                    {
                        ResultMutiCode = "";

                        if (!m_isHideCode) this.txtCode1.Visibility = System.Windows.Visibility.Visible;
                        txtName.Background = new SolidColorBrush(Colors.White);
                    }
                    else
                    {
                        this.txtCode1.Visibility = System.Windows.Visibility.Hidden;
                        txtName.Background = new SolidColorBrush(Colors.LawnGreen);
                    }
                }
            }
            else
            {
                this.txtCode1.Visibility = System.Windows.Visibility.Hidden;
                txtName.Background = new SolidColorBrush(Colors.LawnGreen);
            }

        }
        #endregion

        #region MultiButton 기능 호출 할때  ResultMutiCode 에 값 넣어주기.
        /// <summary>
        /// resultMutiCode 에 값 넣어주기.
        /// </summary>
        private void SetMutiCode()
        {
            string strCodeIN = string.Empty;


            // Example: rows with codes 5, 8 and 12 give " in (5,8,12)". The table must have a
            // "code" column, and the leading space lets the text be appended after a column name.
            int irow = ResultDataTable_Real.Rows.Count;

            for (int i = 0; i < irow; i++)
            {
                if (i == (irow - 1))
                {
                    strCodeIN += string.Format("{0}", ResultDataTable_Real.Rows[i]["code"].ToString());
                }
                else
                {
                    strCodeIN += string.Format("{0},", ResultDataTable_Real.Rows[i]["code"].ToString());
                }
            }

            strCodeIN = " in (" + strCodeIN + ")";

            ResultMutiCode = strCodeIN;
        }
        #endregion

        #region MultiButton 기능 호출 할때  두번째 Text-box 변경 코드
        /// <summary>
        /// 두번째 Text-box 변경 코드
        /// </summary>
        private string FindCode1_Main(string _sCode)
        {
            string code1 = string.Empty;

            // Customers and Product look up a code1 value; any other type shows the code itself.
            switch (FindTypes)
            {
                case FindBoxFindType.Customers:
                    code1 = FindCode1_Det(_sCode, "customers");
                    break;
                case FindBoxFindType.Product:
                    code1 = FindCode1_Det(_sCode, "product_m");
                    break;
                default:
                    code1 = _sCode;
                    break;
            }

            return code1;
        }

        private string FindCode1_Det(string _sCode, string _sTableName)
        {
            string sReturn = _sCode;

            string sSQL = string.Empty;

            DataTable data_code1 = null;

            long numericCode;
            // Only codes that parse as long are queried, so an empty or non-numeric code is
            // returned unchanged. Example: "17" runs "select code1 from customers where code =
            // 17".
            if (_sCode != "" && _sCode != null && long.TryParse(_sCode, out numericCode))
            {
                sSQL = "select code1 from " + _sTableName
                       + " where code = " + numericCode;
                data_code1 = GVar.Db.GetDataTable(sSQL, true, false);

                // With no matching row the original code is shown.
                if (data_code1 != null && data_code1.Rows.Count > 0)
                {
                    sReturn = data_code1.Rows[0]["code1"].ToString();
                }
            }

            return sReturn;
        }
        #endregion
        #endregion

        private void LoadInterfaceFindBox()
        {
            // Returns early once an IFindBox has been set.
            if (m_intfFindBox != null) return;
        }

        private void txtName_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Consumed by txtName_GotKeyboardFocus to skip SelectAll once.
            m_isRigtClick = true;
        }

        private void ShowEditWindow(int _code)
        {
            // 0 means no code is set, so the method returns at once.
            if (_code == 0) return;
        }

    }





}
