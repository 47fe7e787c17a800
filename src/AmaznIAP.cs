/*
 * Concrete AndroidIAP subclass; IAPManager attaches it when AndroidUtils.isAmazonBuild is true.
 */
using UnityEngine;

public class AmaznIAP : AndroidIAP
{
	public AmaznIAP()
	{
	}
}
