using Xunit;

// The tests that open windows meet in libgdiplus, whose pango text layout is not thread-safe under Mono (the test
// host crashed now and then in gdip_pango_setup_layout): the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
