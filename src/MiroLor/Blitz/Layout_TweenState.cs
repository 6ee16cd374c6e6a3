/*
 * Four show and hide tween phases, with both After values numbered below both Before values.
 */
namespace MiroLor.Blitz
{
	public enum Layout_TweenState
	{
		AfterShow = 0,
		AfterHide,
		BeforeShow,
		BeforeHide
	}
}
