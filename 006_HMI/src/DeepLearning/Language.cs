/*
 * Editor language codes; OnClick turns zh_hans into "zh-hans".
 */
namespace HMI.DeepLearning
{
    internal enum Language
    {
        en = 0,
        de = 1,
        pl = 2,
        ja = 3,
        zh_hans = 4,
        zh_hant = 5,
    }
}
