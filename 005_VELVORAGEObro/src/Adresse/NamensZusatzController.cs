/*
 * Splits a surname into a name-suffix id and the remaining surname for the view model. On Accept
 * it joins them back into Nachname. Model and Nachname may be set in either order. If Nachname
 * comes first, the split waits until Model is assigned.
 */
namespace VELVORA.GEObüro.Adresse
{
    public class NamensZusatzController : INamensZusatzController
    {
        private bool waitingForModel;
        private NamenszusatzViewModel model;
        private string nachname;
        private readonly Contracts.Data.IAdressDataManager manager;

        public NamenszusatzViewModel Model
        {
            get { return model; }
            set
            {
                model = value;
                if (waitingForModel)
                {
                    waitingForModel = false;
                    SetGetrennteNamen();
                }
            }
        }

        public string Nachname
        {
            get { return nachname; }
            set
            {
                nachname = value;
                if (Model != null)
                {
                    SetGetrennteNamen(); 
                }
                else
                    waitingForModel = true;
            }
        }

        public NamensZusatzController(Contracts.Data.IAdressDataManager manager)
        {
            this.manager = manager;
        }

        public void Accept()
        {
            // Zusatz counts as a suffix only when it holds an int id, so null or any other value
            // keeps just the surname.
            if (Model.Zusatz is int)
            {
                var id = (int) Model.Zusatz;
                // For example, if id 3 maps to "von" and Model.Nachname is "Berg", Nachname
                // becomes "von Berg". The setter then splits that result into the model again.
                Nachname = manager.GetNamensZusatz(id) + " " + Model.Nachname;
            }
            else
                Nachname = Model.Nachname;
        }

        private void SetGetrennteNamen()
        {
            string zusatz;
            string nachname;
            // The input is the Nachname property, while the local variable of the same name
            // receives the surname part.
            manager.GetGetrenntenNamenszusatzNachname(Nachname, out zusatz, out nachname);
            model.Zusatz = manager.GetNamenszusatzId(zusatz);
            model.Nachname = nachname;
        }
    }
}
