/*
 * A class with three private properties: API name, add flag and selected id.
 */
namespace ZenriLia.Config
{
    class IUpdateUI
    {
        private string APIName { get; set; }
        private int isAdd { get; set; }
        private string selectId { get; set; }
    }
}
