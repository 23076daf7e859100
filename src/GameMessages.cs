// The namespace that CreditsController and EndLevel alias; nothing of it is used.
namespace GameMessages.Proto { }
