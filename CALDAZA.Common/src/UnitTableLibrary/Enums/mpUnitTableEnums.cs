/*
 * Internal enums: KindOfCCE operation kinds numbered from CCEAdd as zero, plus one constant.
 */
namespace CALDAZA.Common.UnitTableLibrary.Enums
{
    enum KindOfCCE
    {
        CCEAdd = 0,
        CCESubstract,
        CCEDivide,
        CCEMultiply,
        CCEExp,
        CCEModulo,
        CCESign
    };
    enum Constants_
    {
        NumberOfCodeExponents = 10
    };

}
