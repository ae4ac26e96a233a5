namespace SystemEditor.FileService
{
    /// <summary>
    /// Codes for IOperationIndicator.ReportNotify, each paired below with the Korean text shown to
    /// the user.
    /// </summary>
    public enum FileMsgs
    {
        /// <summary>
        /// UnknownError is the default value, as the first member.
        /// </summary>
        UnknownError,

        CannotReadSource,           /* 원본 파일을 읽을 수 없습니다. */
        CannotWriteTarget,          /* 대상 파일에 쓸 수 없습니다. */
        CannnotOverwrite,           /* 다른 파일을 대상 파일에 복사할 수 없습니다. */
        CannotCreateTarget,         /* 대상 파일을 만들 수 없습니다. */
        CannotDeleteFile,           /* 파일을 삭제 할수 없습니다. */
        CannotDeleteExisting,       /* 기존 파일을 삭제 할수 없습니다. */
        CannotCopyFile,             /* 파일을 복사 할수 없습니다. */
        CannotMoveFile,             /* 파일을 이동 할수 없습니다. */
        CannotRenameFileTo,         /* 파일을 변경 할수 없습니다. */
        CannotEnumFiles,            /* 파일 검색에 실패했습니다. */
        CannotCopyToSubFolder,      /* 폴더를 하위 폴더 또는 해당 폴더가 포함된 폴더와 같은 폴더에 복사할 수 없습니다. */
        /// <summary>
        /// Overwrite and delete prompts ask the user a question, so the MsgBoxResult they return
        /// decides whether the operation goes on.
        /// </summary>
        OverwriteExisting,          /* 이 위치에 있는 폴더에 같은 이름의 파일이 이미 있습니다. 기존 파일을 바꾸시겠습니까? */

        DeletingConfirm,            /* 파일을 영구히 삭제하시겠습니까? */
        DeletingReadonly,           /* 이 파일은 읽기 전용입니다. 영구히 삭제하시겠습니까? */
        AccessIsDenined,            /* 액세스가 거부되었습니다. */
        InvalidFilename,            /* 파일 이름이 잘못되었습니다. */
        FilenameRequired,           /* 파일 이름이 입력되지 않았습니다. */
        SimplexFileSystem,          /* 현재 파일 시스템에서는 압축된 파일을 생성할 수 없습니다 */
        CannotOpenFileBecause,      /* 다른 프로그램이 이 파일을 사용하기 때문에 프로그램에서 이 파일을 열 수 없습니다. */
        CannotCopyLargeFile,        /* 대상 파일이 원본 파일보다 작기 때문에 전체 원본 파일을 복사할 수 없습니다. */
    }
}
