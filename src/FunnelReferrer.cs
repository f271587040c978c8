using System;

// funnel.funnel_referrer
public class FunnelReferrer
{
    /** 캠페인 출처 */
    private string mCampaignSource;

    /** 캠페인 매체 */
    private string mCampaignMedium;

    /** 캠페인 용어 */
    // google analystics에는 추가되었으나 unity player에서 메세지화 되지 않는 경우가 있힘.
    private string mCampaignTerm;

    /** 캠페인 콘텐츠 */
    // google analystics에는 추가되었으나 unity player에서 메세지화 되지 않는 경우가 있힘.
    private string mCampaignContent;

    /** 캠페인 이름 */
    private string mCampaignName;

    /// <summary>
    /// Only the source is set. Medium, term, content and name stay null.
    /// </summary>
    public FunnelReferrer(string source)
    {
        mCampaignSource = source;
    }

    public FunnelReferrer(string source, string medium, string term, string content, string name)
    {
        mCampaignSource = source;
        mCampaignMedium = medium;
        mCampaignTerm = term;
        mCampaignContent = content;
        mCampaignName = name;
    }

    /// <summary>
    /// Source has no setter, so it is fixed once constructed.
    /// </summary>
    public String Source
    {
        get { return mCampaignSource; }
    }

    public String Medium
    {
        get { return mCampaignMedium; }
        set { mCampaignMedium = value; }
    }


    public String Term
    {
        get { return mCampaignTerm; }
        set { mCampaignTerm = value; }
    }

    public String Content
    {
        get { return mCampaignContent; }
        set { mCampaignContent = value; }
    }

    public String Name
    {
        get { return mCampaignName; }
        set { mCampaignName = value; }
    }
}
