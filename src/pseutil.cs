/*
 * Declares shared enumerations for license kind, install status, language, process stage and
 * messages, plus a progress-state struct and a delegate type whose argument is an untyped Object.
 */
using System;

namespace pseutil
{
    public enum LicenseType
    {
        Unlimitted = 2,
        Limitted = 1,
        No = 0
    }
    public enum Installed
    {
        No = 1,
        /// <summary>
        /// Yes is 0, so a default Installed value reads as Yes.
        /// </summary>
        Yes = 0
    }
    public enum Lang
    {
        RU,
        EN,
        FR,
        DE
    }
    enum eState
    {
        Idle,
        SendUserInfo,
        GetLicense,
        GetExactDate,
        GettingExactDateCompleted,
        RegCustomer,
        RegCustomerCompleted,
        GettingLicense,
        GettingLicenseCompleted,
        GettingUpdate,
        GettingUpdateCompleted,
        InquiryLicense,
        InquiryLicenseCompleted,
        Cancellation,
        /// <summary>
        /// Cancellation is 13, so the hand-set values give FileNoFound 15, DownLoad 16,
        /// DownLoadCompleted 17, and ConnectionError 14 fills the gap, leaving no duplicates.
        /// </summary>
        FileNoFound = 15,
        DownLoad,
        DownLoadCompleted,
        ConnectionError = 14
    }
    internal struct State
    {
        public eState vl;
        public bool StopSignal;
        public int LineProcessed;
        public int Total;
    }
    public enum Message
    {
        /// <summary>
        /// Values are implicit from 0, so inserting a member renumbers every later one.
        /// </summary>
        ConfigFileNotFound,
        Yes,
        No,
        ThereIsDbForThisLang,
        PSETitle,
        LisTypeIsNotChosen,
        PayMethodIsNotChosen,
        Ready,
        RegCustomer,
        RegSuccess,
        RegFailEmailexists,
        GettingLicense,
        GettingUpdate,
        AcquiringLicense,
        AuthFailed,
        LicenseDeliveried,
        AccessDynied,
        WrongEmail,
        WrongCustomerName,
        WrongAddress,
        ConnectionError,
        BeforeInstallStopIIs,
        VersionInstalledYet,
        DllNotFound,
        AllFieldsNotFilled,
        FileNotFoundOnServer,
        FileNotFound,
        DownLoad,
        SitesNotFound,
        DBNotCreated,
        AttemptToConDBFailed,
    }
    public delegate void ProcessStateChangedHandler(Object state);
}
