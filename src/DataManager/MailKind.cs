/// <summary>
/// 邮件类型
/// </summary>
public enum MailKind
{
    System = 0,
    Friend = 1,
}

/// <summary>
/// 邮件状态
/// </summary>
public enum MailStatus
{
    Unread = 0,
    Read = 1,
    Deleted = 2,
}
