/*
 * Holds one coupon record as three public strings, each starting empty rather than null.
 */
using System.Xml.Serialization;

public class xmlCouponData
{
	public string coupon_id = string.Empty;
	
	public string coupon_ment = string.Empty;
	
	public string coupon_reward = string.Empty;
}
