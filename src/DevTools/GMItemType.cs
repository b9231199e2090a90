namespace DevTools
{
    /// <summary>
    /// GMItem 的执行方式
    /// </summary>
    public enum GMItemType
    {
        /// <summary>
        /// 选中后按“执行”运行
        /// </summary>
        ExecuteManually,

        /// <summary>
        /// 选中后填入默认输入，编辑后按“执行”运行
        /// </summary>
        WithInput,

        /// <summary>
        /// 单击即运行
        /// </summary>
        ExecuteImmediately,
    }
}
