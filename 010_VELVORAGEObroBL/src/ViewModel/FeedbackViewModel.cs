/*
 * Collects an optional product rating, an optional support rating, a comment and the number of
 * days to wait before asking again. Saving first logs the ratings through the controller, and
 * skips that when neither rating is set. It then writes the wait interval back whether or not
 * anything was rated.
 */
using VELVORA.Core.Commands;
using VELVORA.GEObüro.BL.Controller;
using PropertyChanged;

namespace VELVORA.GEObüro.BL.ViewModel;

[AddINotifyPropertyChangedInterface]
public class FeedbackViewModel
{
    private readonly FeedbackController feedbackController; 
    
    public FeedbackViewModel(FeedbackController feedbackController)
    {
        this.feedbackController = feedbackController;
        SaveCommand = new DefaultCommand(Save);
        WaitDaysForFeedback = feedbackController.GetFeedbackInterval();
    }
     
    private void Save(object o)
    {
        LogRating();
        SetFeedbackInterval();
    }

    private void SetFeedbackInterval()
    {
        feedbackController.SetFeedbackInterval(WaitDaysForFeedback);
    }

    private void LogRating()
    {
        if (!ExistRating)
        {
            return;
        }
        // Ratings of zero or less count as absent and are sent as null; a decimal such as 3.7 is
        // cast to 3.
        int? ratingProduct = ExistProductRating() ? (int) RatingProduct : (int?) null;
        int? ratingSupport = ExistSupportRating() ? (int) RatingSupport : (int?) null;
        feedbackController.LogRating(ratingProduct, ratingSupport, Comment);
    }

    private bool ExistSupportRating()
    {
        return RatingSupport > 0;
    }

    private bool ExistProductRating()
    {
        return RatingProduct > 0;
    }

    /// <summary>
    /// The button reads Senden only when there is a rating to send.
    /// </summary>
    public string CommandText => ExistRating ? "Senden" : "Ok";

    public string Comment { get; set; }

    public decimal RatingProduct { get; set; }

    public decimal RatingSupport { get; set; }

    public DefaultCommand SaveCommand { get; set; }
    public int WaitDaysForFeedback { get; set; }

    public bool ExistRating => ExistProductRating() || ExistSupportRating();
}
