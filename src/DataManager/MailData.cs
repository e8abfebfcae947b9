/*
 * Accumulates mail messages in arrival order. GetMails returns the live list, not a copy.
 */
using System.Collections.Generic;

class MailData
{
    private List<CMD_Mail_Message> mailList = new List<CMD_Mail_Message>();
    public MailData()
    {

    }

    public void SetMail(CMD_Mail_Message mail)
    {
        mailList.Add(mail);
    }

    public List<CMD_Mail_Message> GetMails()
    {
        return mailList;
    }

}
