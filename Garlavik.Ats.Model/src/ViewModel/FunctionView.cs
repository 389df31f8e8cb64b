namespace Garlavik.Ats.Model.ViewModel
{
    /// <summary>
    /// 系统功能
    /// </summary>
    public class FunctionView : Function
    {

    }
}
