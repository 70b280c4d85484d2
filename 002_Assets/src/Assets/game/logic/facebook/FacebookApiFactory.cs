namespace Assets.game.logic.facebook {
	public static class FacebookApiFactory {
		private static bool useDummy {
			get {
				#if UNITY_EDITOR || UNITY_WEBGL
				return true;
				#endif
				return false;
			}
			set {}
		}

		public static IFacebookApi Create() {
			return useDummy ? (IFacebookApi) new DummyFacebookApi() : new FacebookApi();
		}
	}
}
