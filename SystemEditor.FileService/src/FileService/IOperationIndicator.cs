/*
 * Sink that a file operation uses to show progress and status and to ask the user questions;
 * ReportNotify returns the chosen MsgBoxResult, and CancelPending only lets a caller read a cancel
 * request, not set one.
 */
using System;

using SystemEditor.Controls;

namespace SystemEditor.FileService
{
    public interface IOperationIndicator
    {
        bool CancelPending { get; }
        void ReportProgress(int percent, long finished, long total);
        void ReportProgress(int percent);
        void ReportStatus(String status);
        void ReportStatus(OperStatus oper);
        void ReportStatus(string filename, string from, string to);
        MsgBoxResult ReportNotify(FileMsgs message, params String[] args);
        MsgBoxResult ReportNotify(string text, string caption, MsgBoxButtons button, MsgBoxIcon icon);
    }
}
