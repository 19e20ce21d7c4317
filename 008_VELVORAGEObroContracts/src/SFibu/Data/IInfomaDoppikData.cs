/*
 * Two lookups, plus exists, read, insert-default and update calls on one stored value;
 * GetInfomaDoppikNr returns object, while UpdateInfomaDoppikNr takes an int.
 */
namespace VELVORA.GEObüro.Contracts.SFibu.Data
{
    public interface IInfomaDoppikData
    {
        int GetAbgabeart(string abgabeartId) ;
        string GetKundenNummer(int adressId) ;

        bool ExistInfomaDoppikNr() ;
        object GetInfomaDoppikNr() ;
        void InsertDefaultInfomaDoppikNr() ;
        void UpdateInfomaDoppikNr(int value) ;
    }
}
