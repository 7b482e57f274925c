using System;

namespace Model
{
    /// <summary>
    /// 部门
    /// </summary>
    public class ClsGy_Department_Model : DBUtility.ClsGy_Base_Model
    {
    }
}
