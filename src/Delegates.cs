using System.Data;

namespace Garbenix
{
    /// <summary>
    /// 창에서 저장이 일어났음을 호출한 쪽에 알림 (CustomFormMainToolbar → MainWindow)
    /// </summary>
    public delegate void SaveWindowDelegate(string _code, SaveMode _saveMode);

    /// <summary>
    /// 그리드에 빈 행을 추가할 때 호출 (TableBase.InsertEmptyRow)
    /// </summary>
    public delegate void AddNewRowHandler(int _listIndex);

    /// <summary>
    /// 새로 조회한 테이블에 화면 전용 컬럼을 추가 (FindWindowHelper)
    /// </summary>
    public delegate void AddLocalColumnsHandler(DataTable _dtTable);

    /// <summary>FTP 전송 전체 크기 (KB)</summary>
    public delegate void FTPDownloadTotalSizeHandle(long _totalSizeKB);
    /// <summary>FTP 전송 진행 (KB)</summary>
    public delegate void FTPDownloadReceivedSizeHandle(int _receivedSizeKB);
    /// <summary>FTP 전송 완료 (성공 여부)</summary>
    public delegate void FTPDownloadFinished(bool _isSucc);
}
